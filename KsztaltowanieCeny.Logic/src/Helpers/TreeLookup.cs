using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using System.Linq;
using System.Threading.Tasks;

namespace KsztaltowanieCeny.Logic.Helpers
{
    /// <summary>
    /// Looks up the node chosen by a discount-tree position, walking discount group, then subgroup
    /// or rotation, on a worker task.
    /// </summary>
    static class TreeLookup
    {
        public static Task<ITreeNode> BranchTypeForTreeNode_DiscountGroup_SubGroup(SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            return Task<ITreeNode>.Factory.StartNew(() =>
            {
                // A Where call never returns null, so the inner condition always holds and only
                // the discount-group ID filters here.
                var rvm = treeNode.Children.Where(w => w.ID == chosenBranch.DiscountGroup && w.Children.Where(p => p.ID == chosenBranch.SubGroup) != null).ToList();
                if (rvm == null || !rvm.Any())
                {
                    return null;
                }

                // The first SingleOrDefault throws if more than one discount group matched; the
                // second throws if more than one subgroup child shares the ID.
                var brakeCasting = rvm.Select(s => s.Children.Where(w => w != null && w.ID == chosenBranch.SubGroup && w.GetType() == typeof(SubGroup))).SingleOrDefault().SingleOrDefault();
                return brakeCasting;
            });
        }

        public static Task<ITreeNode> BranchTypeForTreeNode_DiscountGroup_SubGroup_Rotation(SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            return Task<ITreeNode>.Factory.StartNew(() =>
            {
                var rvm = treeNode.Children.Where(w => w != null && w.ID == chosenBranch.DiscountGroup && w.Children.Where(p => p.ID == chosenBranch.Rotation) != null).ToList();
                // ToList never returns null, so this check never returns; an empty list gives null
                // from the SingleOrDefault below.
                if (rvm == null)
                {
                    return null;
                }

                var discGrSub = rvm.Select(w => w.Children.Where(r => r.ID == chosenBranch.SubGroup && r.GetType() == typeof(SubGroup))).SingleOrDefault();
                if (discGrSub == null || !discGrSub.Any())
                {
                    return null;
                }

                // Only children whose runtime type is exactly Rotation are taken, so a node of a
                // derived type does not match.
                var chosenBrakeCastingRoatation = discGrSub.Select(s => s.Children.Where(w => w.ID == chosenBranch.Rotation && w.GetType() == typeof(Rotation))).SingleOrDefault().SingleOrDefault();
                return chosenBrakeCastingRoatation;
            });
        }

        public static Task<ITreeNode> BranchTypeForTreeNode_DiscountGroup_Rotation(SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            return Task<ITreeNode>.Factory.StartNew(() =>
            {
                var rvm = treeNode.Children.Where(w => w != null && w.ID == chosenBranch.DiscountGroup && w.Children.Where(p => p.ID == chosenBranch.Rotation) != null).ToList();
                if (rvm == null || !rvm.Any())
                {
                    return null;
                }

                // This is the path for rotations that sit directly under a discount group, with no
                // subgroup in between.
                var chosenBrakeCasting = rvm.Select(s => s.Children.Where(w => w.ID == chosenBranch.Rotation && w.GetType() == typeof(Rotation))).SingleOrDefault().SingleOrDefault();
                return chosenBrakeCasting;
            });
        }
    }
}
