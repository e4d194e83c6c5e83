/*
 * Turns the flat lists in GroupedTreeBranches into linked TreeNode objects, then edits and
 * searches that tree. The constructor runs GenerateParentObjects on the branches. CreateTree then
 * puts each item under the node whose runtime type and ID match the item's Parent, and points
 * Parent at that node. The other public methods walk any ITreeNode depth first. Two of them strip
 * ArticleGroup children whose ArticleID matches given articles, and one of those returns the
 * articles it matched. FindSelectedBranch returns the first node that has IsSelected set.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.UI.Service;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.UI.Helpers
{
    /// <summary>
    /// Builds the display tree from a flat set of branches: discount groups at the root, then price
    /// intervals, subgroups and rotations under each group, then price intervals and rotations
    /// under each subgroup, and under each rotation its price intervals.
    /// </summary>
    public class TreeBuilder
    {
        /// <summary>
        /// Source lists read by CreateTree and AddRotations. Their items are the same objects that
        /// get linked into TreeNode, so the Parent and child links set there stay on these items.
        /// </summary>
        public GroupedTreeBranches treeBranches;
        private readonly Utility _utility;
        /// <summary>
        /// Root built by CreateTree. It is null until CreateTree runs, and each call replaces it
        /// with a fresh root.
        /// </summary>
        public TreeNode TreeNode { get; set; }

        public TreeBuilder(GroupedTreeBranches treeBranches)
        {
            _utility = new Utility();

            this.treeBranches = treeBranches;

            // Runs on the branch lists once per builder, before any CreateTree call reads the
            // Parent values of their items.
            _utility.GenerateParentObjects(treeBranches);
        }

        public void CreateTree()
        {
            TreeNode = new TreeNode();

            // Groups go under the root in descending Name order, so names B, A, C become C, B, A.
            // Under each group the children come in this order: price intervals, then subgroups,
            // then rotations.
            foreach (var firstLvlItem in treeBranches.DiscountGroup.OrderByDescending(o => o.Name))
            {
                TreeNode.AddChild(firstLvlItem);

                // An item belongs here when its Parent has exactly the group's runtime type and
                // the same ID. A Parent of a derived type does not match, and items with a null
                // Parent are skipped.
                var firstLvlItemPriceIntervals = treeBranches.PriceIntervals.Where(w => w.Parent != null && w.Parent.GetType() == firstLvlItem.GetType() && w.Parent.ID == firstLvlItem.ID);
                if (!IsNull(firstLvlItemPriceIntervals))
                {
                    Each(firstLvlItemPriceIntervals, t =>
                    {
                        // Points Parent at the node now in the tree, which may be a different
                        // object from the one the item held before; type and ID stay the same.
                        t.Parent = firstLvlItem;
                        firstLvlItem.AddChild(t);
                    });
                }

                // This query is lazy and runs again in IsNull, in Each and in the foreach below.
                // It still matches after Each sets Parent, because the new Parent has the same
                // type and ID.
                var firstLvlItemSubGroup = treeBranches.SubGroup.Where(w => w.Parent != null && w.Parent.GetType() == firstLvlItem.GetType() && w.Parent.ID == firstLvlItem.ID);
                if (!IsNull(firstLvlItemSubGroup))
                {
                    Each(firstLvlItemSubGroup, t =>
                    {
                        t.Parent = firstLvlItem;
                        firstLvlItem.AddChild(t);
                    });

                    foreach (var secondLevel in firstLvlItemSubGroup)
                    {
                        // Unlike the other matches, a subgroup's price interval is chosen by its
                        // SubGroup value equalling the subgroup ID, and its Parent is checked only
                        // for type.
                        var secondLevelItemPriceIntervals = treeBranches.PriceIntervals.Where(w => w.Parent != null && w.Parent.GetType() == secondLevel.GetType() && w.SubGroup == secondLevel.ID);
                        if (!IsNull(secondLevelItemPriceIntervals))
                        {
                            Each(secondLevelItemPriceIntervals, t =>
                            {
                                t.Parent = secondLevel;
                                secondLevel.AddChild(t);
                            });
                        }

                        // A subgroup's rotations follow its price intervals.
                        AddRotations(secondLevel);
                    }
                }

                // Runs after the subgroups, so a group's rotations come last among its children.
                // It runs whether or not the group had subgroups.
                AddRotations(firstLvlItem);
            }
        }

        /// <summary>
        /// Places the rotations whose Parent is the group or subgroup under it, each with the price
        /// intervals whose Parent is that rotation.
        /// </summary>
        private void AddRotations(TreeNode branch)
        {
            foreach (var rotation in treeBranches.Rotation.Where(w => w.Parent != null && w.Parent.GetType() == branch.GetType() && w.Parent.ID == branch.ID))
            {
                rotation.Parent = branch;
                branch.AddChild(rotation);
                // Only price intervals whose Parent is exactly of type Rotation and carries this
                // rotation's ID are attached here.
                Each(treeBranches.PriceIntervals.Where(w => w.Parent != null && w.Parent.GetType() == typeof(Rotation) && w.Parent.ID == rotation.ID), t =>
                {
                    t.Parent = rotation;
                    rotation.AddChild(t);
                });
            }
        }

        /// <summary>
        /// True for a null or empty sequence. At most the first element is enumerated.
        /// </summary>
        private bool IsNull<T>(IEnumerable<T> items)
        {
            if (items == null || !items.Any())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Runs the action on each item in order. The sequence itself must not be null.
        /// </summary>
        void Each<T>(IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items) action(item);
        }

        /// <summary>
        /// Removes ArticleGroup children anywhere in the tree whose ArticleID matches an incoming
        /// article, and returns the incoming articles that matched. A null tree, or a null or empty
        /// art, gives a new empty list and leaves the tree unchanged. For example, children with
        /// ArticleIDs 3 and 8 and art holding 8 and 9 removes child 8 and returns article 8.
        /// </summary>
        public List<ArticleGroup> RemoveOldPositionsBeforeTheyWillBeAddAgain(ITreeNode treeNode, IEnumerable<ArticleGroup> art)
        {
            if (treeNode != null && art != null && art.Any())
            {
                var removedPositions = new List<ArticleGroup>();

                TreeActionLoop(treeNode, art, removedPositions);

                return removedPositions;
            }

            return new List<ArticleGroup>();
        }

        /// <summary>
        /// Handles the node itself, then recurses only into children that have children of their
        /// own, since a childless node has nothing to remove.
        /// </summary>
        private void TreeActionLoop(ITreeNode treeNode, IEnumerable<ArticleGroup> addArticles, List<ArticleGroup> removedPositions)
        {
            RemoveAlreadyAttachedPositions(treeNode, addArticles, removedPositions);
            if (treeNode.Children != null && treeNode.Children.Any())
            {
                foreach (var item in treeNode.Children)
                {
                    if (item.Children != null && item.Children.Any())
                    {
                        TreeActionLoop(item, addArticles, removedPositions);
                    }
                }
            }
        }

        private static void RemoveAlreadyAttachedPositions(ITreeNode treeNode, IEnumerable<ArticleGroup> addArticles, List<ArticleGroup> removedPositions)
        {
            // Copies the matching children into a list first, so removing from Children inside the
            // loop does not change the sequence being walked.
            var tempChildren = treeNode.Children.Where(w => w != null && w.GetType() == typeof(ArticleGroup)).ToList();
            if (tempChildren != null && tempChildren.Any())
            {
                foreach (var child in tempChildren)
                {
                    var art = (ArticleGroup)child;
                    var article = addArticles.FirstOrDefault(f => f.ArticleID == art.ArticleID);
                    if (article != null)
                    {
                        // Removes the first child with this ArticleID. If two children share ID 7,
                        // each is removed on its own pass and the article is added to
                        // removedPositions twice.
                        treeNode.RemoveChild(treeNode.Children.FirstOrDefault(w => (w as ArticleGroup)?.ArticleID == article.ArticleID));
                        removedPositions.Add(article);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the ArticleGroup children whose ArticleID equals an article's Id, from whichever
        /// branches hold them, and refreshes CounterChildren on each branch touched. Each pass
        /// finds the branch holding the first article still left and removes every left article
        /// found there. For Ids 1 and 2 under branch A and 3 under branch B, the first pass removes
        /// 1 and 2 and the second removes 3. If the first article left is in no branch, the method
        /// returns and keeps the rest.
        /// </summary>
        public void RemoveArticlesFromUnknownBranch(IList<ArticleDTO> articles, ITreeNode treeNode)
        {
            var articlesLeft = articles.ToList();
            while (articlesLeft.Any())
            {
                // The branch found has a child for this Id, so each pass removes at least that
                // article and the loop cannot repeat a pass without progress.
                var branch = GetBranchBasedOnArticleID(treeNode, articlesLeft.First().Id);
                if (branch == null)
                    return;

                foreach (var art in articles.Where(w => articlesLeft.Any(a => a.Id == w.Id)))
                {
                    // Matches on ArticleID, as GetBranchBasedOnArticleID does. SingleOrDefault
                    // throws if two children share the ArticleID.
                    var articleToRemove = branch.Children.SingleOrDefault(a => a != null
                        && a.GetType() == typeof(ArticleGroup) && (a as ArticleGroup).ArticleID == art.Id);

                    if (articleToRemove != null)
                    {
                        branch.RemoveChild(articleToRemove);
                        // Single throws if articles holds two entries with this Id.
                        articlesLeft.Remove(articlesLeft.Single(s => s.Id == art.Id));

                        // Refreshed after each removal so the count matches the children that
                        // remain.
                        branch.CounterChildren = branch.Children.Count();
                    }
                }
            }
        }

        /// <summary>
        /// Searches depth first, parent before children. Returns the first node, the root included,
        /// whose direct children include an ArticleGroup with the ArticleID, or null when none
        /// does.
        /// </summary>
        private ITreeNode GetBranchBasedOnArticleID(ITreeNode treeNode, int lookingID)
        {
            ITreeNode findBranch = null;

            if (treeNode.Children.Any(a => a != null && a.GetType() == typeof(ArticleGroup)
                    &&  (a as ArticleGroup).ArticleID == lookingID))
            {
                return treeNode;
            }
            else if (treeNode.Children.Any())
            {
                foreach (var item in treeNode.Children)
                {
                    findBranch = GetBranchBasedOnArticleID(item, lookingID);
                    if (findBranch != null)
                        return findBranch;
                }
            }

            return findBranch;
        }

        /// <summary>
        /// Searches depth first, node before children, the given node included. Returns the first
        /// node with IsSelected set, or null when none is; with several selected nodes, only the
        /// first is found.
        /// </summary>
        public ITreeNode FindSelectedBranch(ITreeNode treeNode)
        {
            ITreeNode selectedBranch = null;

            if (treeNode.IsSelected)
            {
                return treeNode;
            }
            else if (treeNode.Children.Any())
            {
                foreach (var item in treeNode.Children)
                {
                    selectedBranch = FindSelectedBranch(item);
                    if (selectedBranch != null)
                        return selectedBranch;
                }
            }

            return selectedBranch;
        }
    }
}
