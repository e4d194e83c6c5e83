/*
 * Finds one node in a discount tree from the IDs in a chosen-position DTO, for three path shapes:
 * discount group to subgroup, discount group to subgroup to rotation, and discount group to
 * rotation. Each search runs as a thread-pool task; the top-level children of treeNode are treated
 * as discount groups, and deeper levels are matched by ID and exact runtime type.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using System.Linq;
using System.Threading.Tasks;

namespace KsztaltowanieCeny.Logic.Helpers
{
    static class TreeLookup
    {
        public static Task<ITreeNode> BranchTypeForTreeNode_DiscountGroup_SubGroup(SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            return Task<ITreeNode>.Factory.StartNew(() =>
            {
                var discountGroups = treeNode.Children.Where(w => w.ID == chosenBranch.DiscountGroup && w.Children.Where(p => p.ID == chosenBranch.SubGroup) != null).ToList();
                if (discountGroups == null || !discountGroups.Any())
                {
                    return null;
                }

                // The outer SingleOrDefault takes the single matching discount group's filtered
                // children, the inner one the single SubGroup; more than one match at either level
                // throws InvalidOperationException, which faults the task.
                return discountGroups.Select(s => s.Children.Where(w => w != null && w.ID == chosenBranch.SubGroup && w.GetType() == typeof(SubGroup))).SingleOrDefault().SingleOrDefault();
            });
        }

        public static Task<ITreeNode> BranchTypeForTreeNode_DiscountGroup_SubGroup_Rotation(SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            return Task<ITreeNode>.Factory.StartNew(() =>
            {
                var discountGroups = treeNode.Children.Where(w => w != null && w.ID == chosenBranch.DiscountGroup && w.Children.Where(p => p.ID == chosenBranch.Rotation) != null).ToList();
                if (discountGroups == null)
                {
                    return null;
                }

                // With no matching discount group this yields null and the method returns null;
                // otherwise it holds the SubGroup children with the chosen ID.
                var subGroups = discountGroups.Select(w => w.Children.Where(r => r.ID == chosenBranch.SubGroup && r.GetType() == typeof(SubGroup))).SingleOrDefault();
                if (subGroups == null || !subGroups.Any())
                {
                    return null;
                }

                return subGroups.Select(s => s.Children.Where(w => w.ID == chosenBranch.Rotation && w.GetType() == typeof(Rotation))).SingleOrDefault().SingleOrDefault();
            });
        }

        public static Task<ITreeNode> BranchTypeForTreeNode_DiscountGroup_Rotation(SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            return Task<ITreeNode>.Factory.StartNew(() =>
            {
                var discountGroups = treeNode.Children.Where(w => w != null && w.ID == chosenBranch.DiscountGroup && w.Children.Where(p => p.ID == chosenBranch.Rotation) != null).ToList();
                if (discountGroups == null || !discountGroups.Any())
                {
                    return null;
                }

                // Same two-step pick as the subgroup lookup, but for a Rotation directly under the
                // discount group.
                return discountGroups.Select(s => s.Children.Where(w => w.ID == chosenBranch.Rotation && w.GetType() == typeof(Rotation))).SingleOrDefault().SingleOrDefault();
            });
        }
    }
}
