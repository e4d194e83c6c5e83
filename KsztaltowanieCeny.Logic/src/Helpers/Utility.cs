/*
 * Places articles on a discount-pricing tree of nodes and takes them off again.
 * AssignArticlesToTree loads article data for the saved positions and names them. It groups them
 * by discount group, subgroup and rotation, finds each group's branch through DecideWhichBranch
 * and FindBranch, and lets GetArticles sort them into price-interval children, with leftovers
 * going under a General child. CountChildren then refreshes the per-node counters, and
 * UnAssignPositionFromBranch walks the same path to remove one article. The
 * DiscountTreePositionDTO passed along is mutated on the way, and several methods log failures to
 * the database through the exception handler instead of rethrowing.
 */
namespace KsztaltowanieCeny.Logic.Helpers
{
    using KsztaltowanieCeny.Logic.Abstract;
    using KsztaltowanieCeny.Logic.Models;
    using KsztaltowanieCeny.Logic.Models.Enums;
    using KsztaltowanieCeny.Logic.Service;
    using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
    using SelroTro.Zwrotnica;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections.Concurrent;

    /// <summary>
    /// Holds no tree of its own; every method works on the nodes and DTOs passed in and changes
    /// them in place.
    /// </summary>
    public class Utility
    {
        #region "fields"

        /// <summary>
        /// Receives the errors caught in GetArticles, UnAssignPositionFromBranch, CountChildren and
        /// AddArticlesName, so those methods log and carry on instead of throwing.
        /// </summary>
        private readonly IUIExceptionHandler _exceptionHandler;

        private object lockDgChild = new object();

        #endregion

        #region "ctor"

        /// <summary>Default constructor</summary>
        public Utility()
        {
            // Each Utility creates its own handler; none can be passed in.
            _exceptionHandler = new UIExceptionHandler();
        }

        #endregion

        #region "Methods"

        #region "Public"
        /// <summary>Assigns new articles to selected branch</summary>
        /// <param name="treeNode">      The tree node. </param>
        /// <param name="articles">      The articles. </param>
        /// <param name="chosenBranch">  The chosen branch. </param>
        /// <param name="articlesChosen">The articles chosen. </param>
        /// <returns>
        /// </returns>
        private List<ArticleGroup> GetArticles(ITreeNode treeNode, ArticleDTO[] articles, DiscountTreePositionDTO chosenBranch, List<ArticleGroup> articlesChosen)
        {
            //Find price intervals children branch
            List<ITreeNode> priceIntervalsChidren = treeNode.Children.Where(w => w != null && w.GetType() == typeof(PriceIntervals)).ToList();
            // Walks each PriceIntervals child of the branch in order. articlesChosen shrinks as
            // articles match, so the returned list holds the articles that fit no interval, which
            // AssignArticlesToTree puts under the General node. On an exception, the list as
            // reduced so far is logged and returned.
            try
            {
                foreach (var item in priceIntervalsChidren)
                {
                    // Collects the articles matched to this one interval so they are added under
                    // it as one batch.
                    List<ArticleGroup> articlesToAssignOnTree = new List<ArticleGroup>();
                    articlesToAssignOnTree.Clear();

                    // With null articles nothing matches and articlesChosen comes back unchanged.
                    if (articles != null)
                    {
                        decimal from = ((PriceIntervals)item).PriceFrom;
                        decimal to = ((PriceIntervals)item).PriceTO;

                        // Each interval is half-open: with PriceFrom 10 and PriceTO 20, prices 10
                        // and 19.99 fit, but 20 belongs to an interval starting at 20.
                        foreach (ArticleDTO articleItem in articles)
                        {
                            //check if value fits price intervals
                            if (articleItem.PurchasePrice >= from && articleItem.PurchasePrice < to)
                            {
                                //Add article group
                                ArticleGroup articleGrouup = articlesChosen.Where(x => x != null && x.ArticleID == articleItem.Id).FirstOrDefault();
                                // These assignments change the caller's ArticleGroup objects
                                // themselves; the tree nodes built later take their position
                                // fields from chosenBranch instead.
                                articleGrouup.PriceIntervals = item.ID;
                                articleGrouup.SubGroup = ((PriceIntervals)item).SubGroup;
                                articleGrouup.Rotation = ((PriceIntervals)item).Rotation;
                                articlesToAssignOnTree.Add(articleGrouup);
                                //delete item which has been found
                                articlesChosen = articlesChosen.Where(w => w != null && w.ArticleID != articleItem.Id).ToList();
                                // chosenBranch is shared across all intervals. CreateArticleGroup
                                // copies its PriceIntervals onto the new nodes, so it has to be
                                // set before AddArticlesToSelectedBranch runs below.
                                chosenBranch.PriceIntervals = item.ID;
                            }
                        }
                    }

                    // Intervals with no matching article get nothing added.
                    if (articlesToAssignOnTree.Any())
                    {
                        AddArticlesToSelectedBranch(chosenBranch, articlesToAssignOnTree, item);
                    }
                }

                return articlesChosen;
            }
            catch (Exception ex)
            {
                _exceptionHandler.SaveExceptionInDB("GetArticles", "Metoda odpowiedzialna za dodawanie nowych pozycji do drzewka", ex);
                return articlesChosen.ToList();
            }

        }

        /// <summary>Places the saved articles on their branches of the tree</summary>
        /// <param name="treeNode">              The tree node. </param>
        /// <param name="alreadySavedArticles">  The already saved articles. </param>
        /// <param name="warehouseHeadquarterID">The warehouse headquarter identifier. </param>
        public void AssignArticlesToTree(TreeNode treeNode, IEnumerable<ArticleGroup> alreadySavedArticles, int warehouseHeadquarterID)
        {
            // A single lookup fetches data for every saved article ID at the given warehouse. The
            // converted result is reused both for naming and for the price checks in GetArticles.
            ArticleDTO[] articles = Converters.ConvertToArticle(new ZWInne().GetArticleByID(alreadySavedArticles.Select(s => s.ArticleID).ToArray(), warehouseHeadquarterID, null).ToArray()).ToArray();
            // Names have to be set before placement, because AddArticlesToSelectedBranch orders by
            // Name and CreateArticleGroup copies it.
            AddArticlesName(alreadySavedArticles, articles.ToList());

            //Positions attached to no discount group have no branch on the tree
            foreach (var branchArticles in alreadySavedArticles.Where(w => w.DiscountGroup > 0).GroupBy(g => new { g.DiscountGroup, g.SubGroup, g.Rotation }))
            {
                // A new DTO per group keeps the interval ID that GetArticles writes for one group
                // from carrying over to the next.
                DiscountTreePositionDTO chosenBranch = new DiscountTreePositionDTO { DiscountGroup = branchArticles.Key.DiscountGroup, SubGroup = branchArticles.Key.SubGroup, Rotation = branchArticles.Key.Rotation };
                // Example: the key (DiscountGroup 5, SubGroup 0, Rotation 3) resolves as a
                // DiscountGroup_Rotation branch.
                ITreeNode branch = FindBranch(chosenBranch, treeNode);
                if (branch == null)
                {
                    // Articles whose branch is not on the tree are left off without any error.
                    continue;
                }

                //Articles which fit no price intervals go to the general branch
                List<ArticleGroup> articlesLeft = GetArticles(branch, articles.Where(w => branchArticles.Any(a => a.ArticleID == w.Id)).ToArray(), chosenBranch, branchArticles.ToList());
                // Only the articles of this group, matched by ID, were price-checked above.
                if (articlesLeft.Any())
                {
                    // The General node is created only when needed, so branches whose articles all
                    // fit an interval get none.
                    CreateGeneralBranch(branch);
                    // Reset so the leftover nodes carry no interval ID; otherwise the last value
                    // set by GetArticles would be copied onto them.
                    chosenBranch.PriceIntervals = 0;
                    // First cannot fail here, since CreateGeneralBranch has just ensured a General
                    // child exists.
                    AddArticlesToSelectedBranch(chosenBranch, articlesLeft, branch.Children.First(f => f.GetType() == typeof(General)));
                }
            }

            // Counters are recomputed over the whole tree once, after every group is placed.
            CountChildren(treeNode.Children);
        }

        /// <summary>Finds the branch of the tree for the chosen position.</summary>
        /// <param name="chosenBranch">The chosen branch.</param>
        /// <param name="treeNode">    The tree node.</param>
        /// <returns></returns>
        private ITreeNode FindBranch(DiscountTreePositionDTO chosenBranch, TreeNode treeNode)
        {
            // The top-level case is a direct child lookup that yields null when nothing matches;
            // the others go through TreeLookup and block on its Result. Any value past the first
            // three cases is looked up as DiscountGroup_Rotation.
            switch (DecideWhichBranch(chosenBranch))
            {
                case BranchTypeForTreeNode.DiscounGroup:
                    return treeNode.Children.FirstOrDefault(w => w.GetType() == typeof(DiscountGroup) && w.ID == chosenBranch.DiscountGroup);
                case BranchTypeForTreeNode.DiscountGroup_SubGroup:
                    return TreeLookup.BranchTypeForTreeNode_DiscountGroup_SubGroup(chosenBranch, treeNode).Result;
                case BranchTypeForTreeNode.DiscountGroup_SubGroup_Rotation:
                    return TreeLookup.BranchTypeForTreeNode_DiscountGroup_SubGroup_Rotation(chosenBranch, treeNode).Result;
                default:
                    return TreeLookup.BranchTypeForTreeNode_DiscountGroup_Rotation(chosenBranch, treeNode).Result;
            }
        }

        /// <summary>Unassigns the position from selected branch</summary>
        /// <param name="cb">  The discount branch.</param>
        /// <param name="ag">  The item.</param>
        /// <param name="tree">The tree node.</param>
        /// <returns></returns>
        public bool UnAssignPositionFromBranch(DiscountTreePositionDTO cb, ArticleGroup ag, TreeNode tree)
        {
            // Null input returns false without touching the tree.
            if (cb == null || ag == null || tree == null)
            {
                return false;
            }

            // This call sits outside the try, so an ArgumentOutOfRangeException from
            // DecideWhichBranch reaches the caller instead of becoming false.
            BranchTypeForTreeNode typeOfBranchAssigment = DecideWhichBranch(cb);

            try
            {
                switch (typeOfBranchAssigment)
                {
                    case BranchTypeForTreeNode.DiscounGroup:

                        // First throws when a level is missing; the catch logs it and the method
                        // returns false.
                        ITreeNode dg = tree.Children.Where(w => w.GetType() == typeof(DiscountGroup) && w.ID == cb.DiscountGroup).First();

                        // Steps down into the price-interval child when the position records one.
                        dg = ModifyIfPriceInterval(cb, dg);

                        RemoveArticle(dg, ag.ArticleID);

                        break;
                    case BranchTypeForTreeNode.DiscountGroup_SubGroup:

                        // The path runs from the discount group to its SubGroup child with the
                        // matching ID.
                        ITreeNode dgSub = tree.Children.Where(w => w.GetType() == typeof(DiscountGroup) && w.ID == cb.DiscountGroup).First().
                                                            Children.Where(w => w.GetType() == typeof(SubGroup) && w.ID == cb.SubGroup).First();

                        dgSub = ModifyIfPriceInterval(cb, dgSub);

                        RemoveArticle(dgSub, ag.ArticleID);

                        break;
                    case BranchTypeForTreeNode.DiscountGroup_SubGroup_Rotation:

                        // The path runs from the discount group through the subgroup to the
                        // Rotation child under that subgroup.
                        ITreeNode dgSubRot = tree.Children.Where(w => w.GetType() == typeof(DiscountGroup) && w.ID == cb.DiscountGroup).First().
                                                               Children.Where(w => w.GetType() == typeof(SubGroup) && w.ID == cb.SubGroup).First().
                                                               Children.Where(w => w.GetType() == typeof(Rotation) && w.ID == cb.Rotation).First();

                        dgSubRot = ModifyIfPriceInterval(cb, dgSubRot);

                        RemoveArticle(dgSubRot, ag.ArticleID);

                        break;
                    // Here the rotation hangs directly under the discount group, with no subgroup
                    // level.
                    case BranchTypeForTreeNode.DiscountGroup_Rotation:

                        ITreeNode dgRot = tree.Children.Where(w => w.GetType() == typeof(DiscountGroup) && w.ID == cb.DiscountGroup).First().
                                                            Children.Where(w => w.GetType() == typeof(Rotation) && w.ID == cb.Rotation).First();

                        dgRot = ModifyIfPriceInterval(cb, dgRot);

                        RemoveArticle(dgRot, ag.ArticleID);

                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                _exceptionHandler.SaveExceptionInDB("UnAssignPositionFromBranch", "Odpinanie gałezi z drzewa/galęzi", ex);
                return false;
            }

            // True means the article node was found and removed.
            return true;
        }
        /// <summary>Modifies if price interval.</summary>
        /// <param name="discountBranch">The discount branch.</param>
        /// <param name="branch">        The branch.</param>
        /// <returns></returns>
        private static ITreeNode ModifyIfPriceInterval(DiscountTreePositionDTO discountBranch, ITreeNode branch)
        {
            // Null input returns the branch unchanged.
            if (discountBranch == null || branch == null)
            {
                return branch;
            }

            // Zero means the article sits on the branch itself or on its General node. Any other
            // value selects the PriceIntervals child with that ID, and First throws if there is
            // none.
            if (discountBranch.PriceIntervals != 0)
            {
                branch = branch.Children.Where(w => w.GetType() == typeof(PriceIntervals) && w.ID == discountBranch.PriceIntervals).First();
            }
            return branch;
        }

        /// <summary>Removes the article.</summary>
        /// <param name="branch">The branch.</param>
        /// <param name="id">    The identifier.</param>
        private void RemoveArticle(ITreeNode branch, int id)
        {
            if (branch == null)
            {
                return;
            }

            // Direct ArticleGroup children, as on an interval node, are checked first; otherwise
            // the article is looked for under the General child.
            if (branch.Children
                .Any(w => w != null && w.ID == id && w.GetType() == typeof(ArticleGroup)))
            {
                branch.RemoveChild(branch.Children.Where(w => w.ID == id && w.GetType() == typeof(ArticleGroup)).First());
            }
            else
            {
                //In case of artilce was not assgined to a branch, but general branch
                ITreeNode generalBranch = branch.Children.Where(f => f.GetType() == typeof(General)).First();
                // Throws when there is no General child or the article is absent;
                // UnAssignPositionFromBranch catches this and returns false.
                generalBranch.RemoveChild(generalBranch.Children.Where(w => w.ID == id && w.GetType() == typeof(ArticleGroup)).First());
            }
        }

        /// <summary>
        /// Adds at most one General child to a node; a null node is ignored.
        /// </summary>
        private void CreateGeneralBranch(ITreeNode treeNode)
        {
            bool generalBranchExits = false;
            if (treeNode == null)
            {
                return;
            }

            generalBranchExits = treeNode.Children.Any(x => x.GetType() == typeof(General));
            if (!generalBranchExits)
            {
                // The General node reuses its parent's ID and DefaultValue, so it is told apart by
                // its type, not its ID.
                treeNode.AddChild(new General() { ID = treeNode.ID, DefaultValue = treeNode.DefaultValue, Name = "Ogólne", Parent = treeNode, IsCheckedInMenu = false });
            }
        }

        /// <summary>Counts the children.</summary>
        /// <param name="treeNodeChildren">The tree node children.</param>
        public void CountChildren(IEnumerable<ITreeNode> treeNodeChildren)
        {
            try
            {
                // Iterates over a copy of the sequence.
                foreach (var item in treeNodeChildren.ToList())
                {
                    // First counts the grandchildren under General and PriceIntervals children.
                    // Example: a discount group whose interval holds 3 articles and whose General
                    // node holds 2 gets 5.
                    item.CounterChildren = item.Children.Where(w => w.GetType() == typeof(General) || w.GetType() == typeof(PriceIntervals)).SelectMany(s => s.Children).Count();

                    if (item.Children.Any())
                    {
                        IEnumerable<ITreeNode> childrenOfChilren = (from x in item.Children where x.GetType() == typeof(ArticleGroup) select x);
                        if (childrenOfChilren.Any())
                        {
                            // Nodes that hold articles directly get the count of those instead, so
                            // the interval in that example gets 3.
                            item.CounterChildren = childrenOfChilren.Count();
                        }
                        // Recurses through every level; article nodes without children keep the 0
                        // from the first count.
                        CountChildren(item.Children);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the walk, and counters set before it remain.
                _exceptionHandler.SaveExceptionInDB("CountChildren", "Funkcja licząca artykuły gałęzi", ex);
            }
        }

        /// <summary>Decides the which branch.</summary>
        /// <param name="cb">The discount branch.</param>
        /// <returns></returns>
        public BranchTypeForTreeNode DecideWhichBranch(DiscountTreePositionDTO cb)
        {
            // A result needs DiscountGroup above 0 and a PriceIntervals that is not negative; the
            // interval value never changes which type is returned. Examples as (DiscountGroup,
            // SubGroup, Rotation): (5,0,0) gives DiscounGroup, (5,2,0) DiscountGroup_SubGroup,
            // (5,2,3) DiscountGroup_SubGroup_Rotation and (5,0,3) DiscountGroup_Rotation.
            if (cb.DiscountGroup > 0)
            {
                if (cb.PriceIntervals == 0 || cb.PriceIntervals > 0)
                {
                    if (cb.Rotation == 0 && cb.SubGroup == 0)
                    {
                        return BranchTypeForTreeNode.DiscounGroup;
                    }
                }
            }

            if (cb.DiscountGroup > 0 && cb.SubGroup > 0 &&
                    cb.Rotation == 0)
            {
                if (cb.PriceIntervals == 0 || cb.PriceIntervals > 0)
                {
                    return BranchTypeForTreeNode.DiscountGroup_SubGroup;
                }
            }

            if (cb.DiscountGroup > 0 && cb.SubGroup > 0 &&
                cb.Rotation > 0)
            {
                if (cb.PriceIntervals == 0 || cb.PriceIntervals > 0)
                {
                    return BranchTypeForTreeNode.DiscountGroup_SubGroup_Rotation;
                }
            }

            if (cb.DiscountGroup > 0 && cb.SubGroup == 0 && cb.Rotation > 0)
            {
                if (cb.PriceIntervals == 0 || cb.PriceIntervals > 0)
                {
                    return BranchTypeForTreeNode.DiscountGroup_Rotation;
                }
            }

            // Any other combination throws, for example DiscountGroup 0, or (5,2,-1), which passes
            // none of the checks above.
            throw new ArgumentOutOfRangeException("");
        }

        /// <summary>Adds the articles to selected branch.</summary>
        /// <param name="chosenBranch">  The chosen branch.</param>
        /// <param name="articlesChosen">Articles to assign on tree.</param>
        /// <param name="branch">        The branch.</param>
        private void AddArticlesToSelectedBranch(DiscountTreePositionDTO chosenBranch, List<ArticleGroup> articlesChosen, ITreeNode branch)
        {
            // A null or empty list or a null branch adds nothing.
            if (articlesChosen == null || !articlesChosen.Any() || branch == null)
            {
                return;
            }

            // Nodes are added in descending Name order.
            foreach (var item in articlesChosen.OrderByDescending(o => o.Name).ToList())
            {
                // Each article gets a new node instead of the passed object.
                ArticleGroup article = CreateArticleGroup(chosenBranch, item);

                branch.AddChild(article);
            }
        }


        /// <summary>
        /// The node's ID equals ArticleID, which is what RemoveArticle and ShowGroupArticleTab
        /// match on. Its Parent is a new DiscountGroup that carries only the ID, not the real tree
        /// node, even when the article sits under an interval.
        /// </summary>
        public ArticleGroup CreateArticleGroup(DiscountTreePositionDTO chosenBranch, ArticleGroup item)
        {
            ArticleGroup article = new ArticleGroup()
            {
                ArticleID = item.ArticleID,
                DiscountGroup = chosenBranch.DiscountGroup,
                SubGroup = chosenBranch.SubGroup,
                PriceIntervals = chosenBranch.PriceIntervals,
                Rotation = chosenBranch.Rotation,
                Name = item.Name,
                ID = item.ArticleID
            };
            //Set article group parent object
            article.Parent = new DiscountGroup()
            {
                ID = article.DiscountGroup
            };

            return article;
        }

        /// <summary>Sets the branch.</summary>
        /// <param name="pi">The pi.</param>
        /// <returns></returns>
        public BranchType SetBranch(PriceIntervals pi)
        {
            if (pi == null && pi.Parent == null)
            {
                throw new NullReferenceException("Nie rozpoznano typu rodzica gałęzi");
            }

            // Classifies by the runtime type of Parent; a null Parent means NoBranch.
            if (pi.Parent == null)
            {
                return BranchType.NoBranch;
            }
            else if (pi.Parent.GetType() == typeof(DiscountGroup))
            {
                return BranchType.DiscountGroup;
            }
            else if (pi.Parent.GetType() == typeof(SubGroup))
            {
                return BranchType.SubGroup;
            }
            else if (pi.Parent.GetType() == typeof(Rotation))
            {
                return BranchType.Rotation;
            }
            else
            {
                // Any other parent type throws.
                throw new Exception("Nie rozpoznano typu rodzica gałęzi");
            }
        }
        /// <summary>Generates the parent objects.</summary>
        /// <param name="treeBranches">The tree branches.</param>
        public void GenerateParentObjects(GroupedTreeBranches treeBranches)
        {
            string groupName = string.Empty;
            // Each subgroup gets a new DiscountGroup parent that carries only the ID from
            // SubGroupParent.
            foreach (SubGroup sub in treeBranches.SubGroup)
            {
                sub.Parent = new DiscountGroup() { ID = sub.SubGroupParent };
            }

            foreach (Rotation rotation in treeBranches.Rotation)
            {
                // Rotation parents are set by Converters.AddItemParent.
                Converters.AddItemParent(rotation, treeBranches);
            }

            // An interval's parent is the deepest level its IDs name. Example: DiscoutGroup 4,
            // SubGroup 0, Rotation 7 gives a Rotation parent with ID 7 and the name of rotation 7
            // in treeBranches.
            foreach (PriceIntervals item in treeBranches.PriceIntervals)
            {
                // Reset so a name found for the previous interval is not reused.
                groupName = string.Empty;
                //Set article group parent object
                if (item.DiscoutGroup > 0 && item.SubGroup >= 0 && item.Rotation > 0)
                {
                    Rotation parent = treeBranches.Rotation.FirstOrDefault(f => f.ID == item.Rotation);
                    if (parent != null)
                    {
                        groupName = parent.Name;
                    }

                    // The name stays empty when no rotation has that ID. Intervals with
                    // DiscoutGroup 0 or negative IDs match no branch below and keep their existing
                    // Parent.
                    item.Parent = new Rotation() { ID = item.Rotation, Name = groupName };
                }
                else if (item.DiscoutGroup > 0 && item.SubGroup > 0 && item.Rotation == 0)
                {
                    SubGroup parent = treeBranches.SubGroup.FirstOrDefault(f => f.ID == item.SubGroup);

                    if (parent != null)
                    {
                        groupName = parent.Name;
                    }

                    item.Parent = new SubGroup() { ID = item.SubGroup, Name = groupName };
                }
                else if (item.DiscoutGroup > 0 && item.SubGroup == 0 && item.Rotation == 0)
                {
                    // A plain discount-group interval takes its name from the matching
                    // DiscountGroup in treeBranches.
                    DiscountGroup parent = treeBranches.DiscountGroup.FirstOrDefault(f => f.ID == item.DiscoutGroup);

                    if (parent != null)
                    {
                        groupName = parent.Name;
                    }

                    item.Parent = new DiscountGroup() { ID = item.DiscoutGroup, Name = groupName };
                }
            }
        }
        /// <summary>Adds the articles name.</summary>
        /// <param name="alreadySavedArticles">The already saved articles.</param>
        /// <param name="source">              The source.</param>
        public void AddArticlesName(IEnumerable<ArticleGroup> alreadySavedArticles, List<ArticleDTO> source)
        {
            try
            {
                // Runs in parallel, and each item writes only its own Name. First throws when an
                // ID is missing from source; PLINQ wraps that failure, it is logged here, and
                // names already set remain.
                alreadySavedArticles
                    .AsParallel()
                    .ForAll(f => f.Name = source.First(o => o.Id == f.ArticleID).Prefix_Index);

            }
            catch (Exception ex)
            {
                _exceptionHandler.SaveExceptionInDB("AddArticlesName", "Funkcja dodająca nazwę do artykułu", ex);
            }
        }

        /// <summary>Determines whether [is any article already on tree] [the specified source].</summary>
        /// <param name="source">     The source.</param>
        /// <param name="toBeComapre">The source toBe compare.</param>
        /// <returns>
        /// </returns>
        public bool IsAnyArticleAlreadyOnTree<T>(List<T> source, List<T> toBeComapre)
        {
            // Compares with T's default equality comparer and is true as soon as one element is
            // shared.
            return source.Intersect(toBeComapre).Any();
        }

        /// <summary>Shows the group article tab.</summary>
        /// <param name="raw">                   The raw.</param>
        /// <param name="warehouseHeadquarterID">The warehouse headquarter identifier.</param>
        /// <returns>
        /// </returns>
        public IEnumerable<ArticleDTO> ShowGroupArticleTab(object raw, int warehouseHeadquarterID)
        {
            // The raw object is used as an ITreeNode. Only articles under its PriceIntervals and
            // General children are gathered; articles attached directly to the node are not.
            List<ArticleGroup> articlesID = (from node in (raw as ITreeNode).Children
                                             where node != null && (node.GetType() == typeof(PriceIntervals) ||
                                                                    node.GetType() == typeof(General))
                                             from subNode in node.Children
                                             select (ArticleGroup)subNode).ToList();


            // Prices are fetched for those IDs at the given warehouse and then converted to
            // ArticleDTO.
            IEnumerable<PriceDTO> articlePrices = new ZWInne().GetArticleByID(articlesID.Select(s => s.ArticleID).ToArray(), warehouseHeadquarterID, null);

            return Converters.ConvertToArticle(articlePrices.ToArray());
        }
        #endregion

        #endregion
    }
}
