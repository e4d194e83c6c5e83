/*
 * Builds AssaignToBranch dialog models for attaching price intervals, rotations or subgroups to a
 * selected tree node. Each factory copies all nodes of one kind from treeBuilder.treeBranches into
 * RawObjects and sets BaseObject to the chosen parent. It then fills AlreadySavedOnBranch through
 * GetIdsSavedOnBranch with the IDs of nodes already under that parent. A factory returns null when
 * it has no usable parent, so callers must check the result.
 */
namespace KsztaltowanieCeny.UI.Helpers.Facades
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using KsztaltowanieCeny.Logic.Models;
    using KsztaltowanieCeny.Logic.Models.Enums;
    using KsztaltowanieCeny.UI.Models;

    internal class AssaignToBranchFacade
    {
        public AssaignToBranch CreateAssaignToBranch_PriceInterval(IWindowManager windowManager, TreeBuilder treeBuilder, object obj)
        {
            // This is the only factory that guards all of its arguments; the others assume
            // treeBuilder is not null.
            if (windowManager == null || treeBuilder == null || obj == null)
            {
                return null;
            }

            var priceIntervals = treeBuilder.treeBranches.PriceIntervals;
            // ToArray takes a snapshot, so later changes to the tree's list do not show in
            // RawObjects.
            var assaignToBranch = new AssaignToBranch
            {
                MiddleText = "Przedział od: ",
                WindowManager = windowManager,
                BranchType = BranchType.PriceIntervals,
                Title = "Przypisz przedział cenowy",
                RawObjects = priceIntervals.ToArray()
            };

            // obj is tried as each node kind, and a null result means it is not that kind. The
            // first match decides the parent type, in the order discount group, subgroup,
            // rotation.
            var selectedItemDG = LocalConverter.ConvertToDiscountGroup(obj);
            var selectedItemSG = LocalConverter.ConvertToSubGroup(obj);
            var selectedItemRot = LocalConverter.ConvertToRotation(obj);

            if (selectedItemDG != null)
            {
                assaignToBranch.BaseObject = selectedItemDG;
                // Example: for DiscountGroup ID 7 this lists the intervals whose Parent is a
                // DiscountGroup with ID 7. An interval under SubGroup 7 is excluded because the
                // type is compared as well as the ID.
                assaignToBranch.AlreadySavedOnBranch = GetIdsSavedOnBranch(priceIntervals, typeof(DiscountGroup), selectedItemDG.ID);
            }
            else if (selectedItemSG != null)
            {
                assaignToBranch.BaseObject = selectedItemSG;
                assaignToBranch.AlreadySavedOnBranch = GetIdsSavedOnBranch(priceIntervals, typeof(SubGroup), selectedItemSG.ID);
            }
            else if (selectedItemRot != null)
            {
                assaignToBranch.BaseObject = selectedItemRot;
                assaignToBranch.AlreadySavedOnBranch = GetIdsSavedOnBranch(priceIntervals, typeof(Rotation), selectedItemRot.ID);
            }
            else
            {
                // obj matched none of the three kinds, so there is no branch to assign to.
                return null;
            }

            return assaignToBranch;
        }

        public AssaignToBranch CreateAssaignToBranch_Rotation(IWindowManager windowManager, TreeBuilder treeBuilder, DiscountGroup selectedParentBranch, SubGroup selectedItemSG)
        {
            // treeBuilder is dereferenced without a check, so it must be non-null here.
            var rotations = treeBuilder.treeBranches.Rotation;
            var assaignToBranch = new AssaignToBranch
            {
                MiddleText = "Nazwa rotacji: ",
                WindowManager = windowManager,
                BranchType = BranchType.Rotation,
                Title = "Przypisz rotację",
                RawObjects = rotations.ToArray()
            };

            // The parent discount group wins over the subgroup; with both null there is nothing
            // to assign to.
            if (selectedParentBranch != null)
            {
                assaignToBranch.BaseObject = selectedParentBranch;
                assaignToBranch.AlreadySavedOnBranch = GetIdsSavedOnBranch(rotations, typeof(DiscountGroup), selectedParentBranch.ID);
            }
            else if (selectedItemSG != null)
            {
                assaignToBranch.BaseObject = selectedItemSG;
                assaignToBranch.AlreadySavedOnBranch = GetIdsSavedOnBranch(rotations, typeof(SubGroup), selectedItemSG.ID);
            }
            else
            {
                return null;
            }

            return assaignToBranch;
        }

        /// <summary>
        /// Subgroups are placed on a discount group only; for any other node this returns null.
        /// </summary>
        public AssaignToBranch CreateAssaignToBranch_SubGroup(IWindowManager windowManager, TreeBuilder treeBuilder, DiscountGroup selectedParentBranch)
        {
            if (selectedParentBranch == null)
            {
                return null;
            }

            var subGroups = treeBuilder.treeBranches.SubGroup;
            return new AssaignToBranch
            {
                MiddleText = "Nazwa podgrupy: ",
                WindowManager = windowManager,
                BranchType = BranchType.SubGroup,
                Title = "Przypisz podgrupę",
                RawObjects = subGroups.ToArray(),
                BaseObject = selectedParentBranch,
                AlreadySavedOnBranch = GetIdsSavedOnBranch(subGroups, typeof(DiscountGroup), selectedParentBranch.ID)
            };
        }

        /// <summary>
        /// Matches the parent by exact runtime type, so a subclass of parentType does not count.
        /// Nodes with no Parent are skipped. The result is an empty list, not null, when nothing
        /// matches. Example: parents DiscountGroup 3, SubGroup 3 and null, queried with
        /// DiscountGroup and 3, yield only the first node's ID.
        /// </summary>
        private static List<int> GetIdsSavedOnBranch<T>(IEnumerable<T> nodes, Type parentType, int parentId) where T : TreeNode
        {
            return nodes
                .Where(w => w.Parent != null && w.Parent.GetType() == parentType && w.Parent.ID == parentId)
                .Select(s => s.ID)
                .ToList();
        }
    }
}
