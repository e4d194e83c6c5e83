/*
 * Prepares the item lists shown when adding positions to a price-shaping tree branch, and edits
 * article collections and the tree itself. Raw branch objects are turned into UniversalGroup items
 * by Converters.ConvertToUniversalGroup. Items already attached to the branch are then removed,
 * repeats are collapsed, and for price intervals any interval overlapping an earlier kept one is
 * dropped. The other public methods work on their own: they filter article lists by Id or by
 * prefix-index, list interval IDs missing from a raw set, and remove an ArticleGroup node from an
 * ITreeNode tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;

namespace KsztaltowanieCeny.Logic.Helpers
{
    public class CollectionModification
    {
        /// <summary>
        /// Overload for when the IDs already in the branch are known; those items are filtered out
        /// of the result.
        /// </summary>
        public ObservableCollection<UniversalGroup> GenerateDataForAddToBranchVM(List<int> alreadyInBranch,
            object[] rawObjects, BranchType currentBranchType)
        {
            return GenerateDataToBeDisplayed(alreadyInBranch, rawObjects, currentBranchType);
        }

        /// <summary>
        /// Overload with no attachment filter: items are only converted and de-duplicated.
        /// </summary>
        public ObservableCollection<UniversalGroup> GenerateDataForAddToBranchVM(object[] rawObjects, BranchType currentBranchType)
        {
            return GenerateDataToBeDisplayed(rawObjects, currentBranchType);
        }

        private ObservableCollection<UniversalGroup> GenerateDataToBeDisplayed(List<int> alreadyInBranch,
            object[] rawObjects, BranchType currentBranchType)
        {
            // The full filtering runs only when there is raw data and a list of attached IDs;
            // otherwise the fallback below only converts and de-duplicates.
            if (rawObjects != null && rawObjects.Any() && alreadyInBranch != null)
            {
                var universalGroupList = Converters.ConvertToUniversalGroup(rawObjects, currentBranchType);

                // Runs before de-duplication, so every item that shares a name with an attached
                // item is removed, whatever its DefaultValue.
                RemoveAlreadyAttachedPositions(alreadyInBranch, universalGroupList);

                universalGroupList = RemoveDoubledPostions(universalGroupList);

                if (currentBranchType == BranchType.PriceIntervals)
                {
                    universalGroupList = RemovePositionWithWrongIntervals(universalGroupList, rawObjects);
                }

                return new ObservableCollection<UniversalGroup>(universalGroupList);
            }

            // ConvertToUniversalGroup returns an empty list for null or empty input, so this path
            // also covers those cases.
            var collection = Converters.ConvertToUniversalGroup(rawObjects, currentBranchType);
            collection = RemoveDoubledPostions(collection);
            return new ObservableCollection<UniversalGroup>(collection);
        }

        private ObservableCollection<UniversalGroup> GenerateDataToBeDisplayed(object[] rawObjects, BranchType currentBranchType)
        {
            var universalGroupList = Converters.ConvertToUniversalGroup(rawObjects, currentBranchType);

            universalGroupList = RemoveDoubledPostions(universalGroupList);
            
            return new ObservableCollection<UniversalGroup>(universalGroupList);
        }

        /// <summary>
        /// Each attached ID is looked up in the list. When it is found, every item with that item's
        /// Name is removed, including the matched item. IDs that are not in the list are skipped.
        /// </summary>
        private void RemoveAlreadyAttachedPositions(List<int> alreadyInBranch, List<UniversalGroup> universalGroupList)
        {
            foreach (var item in alreadyInBranch)
            {
                var baseSource = universalGroupList.FirstOrDefault(f => f.ID == item);

                if (baseSource != null)
                {
                    universalGroupList.RemoveAll(r => r.Name == baseSource.Name);
                }
            }
        }

        /// <summary>
        /// Keeps the first item of each (DefaultValue, Name) pair and keeps the input order. For
        /// example, items A(5), A(5), A(7) become A(5), A(7). Each check scans the kept list, so
        /// the cost grows with the square of the count.
        /// </summary>
        private List<UniversalGroup> RemoveDoubledPostions(List<UniversalGroup> rawData)
        {
            var withoutMultiplication = new List<UniversalGroup>();
            foreach (var item in rawData)
            {
                if (!withoutMultiplication.Any(a => a.DefaultValue == item.DefaultValue && a.Name == item.Name))
                {
                    withoutMultiplication.Add(item);
                }
            }

            return withoutMultiplication;
        }

        /// <summary>
        /// Keeps an interval only if it does not overlap any interval kept before it. Example:
        /// after 0–100 is kept, 50–150 is rejected because 50 lies strictly inside 0–100, while
        /// 100–200 is kept because touching end points do not count.
        /// </summary>
        private List<UniversalGroup> RemovePositionWithWrongIntervals(List<UniversalGroup> source, object[] rawObjects)
        {
            var result = new List<UniversalGroup>();
            // rawObjects must actually be a PriceIntervals[]. If it is not, the cast yields null
            // and OrderBy throws.
            var priceIntervals = (rawObjects as PriceIntervals[]).OrderBy(o => o.PriceFrom);

            foreach (var element in source)
            {
                // Every source ID must exist among the raw intervals, or First throws.
                var sourceElement = priceIntervals.First(w => w.ID == element.ID);
                // The three tests catch a start inside an accepted interval, an end inside one,
                // and the candidate enclosing one. Only intervals already in result are compared,
                // so the input order decides which of two overlapping intervals wins.
                if (!priceIntervals.Where(w => result.Any(o => o.ID == w.ID)).Any(a => a != null
                                                                                   && ((sourceElement.PriceFrom > a.PriceFrom && sourceElement.PriceFrom < a.PriceTO) ||
                                                                                      (sourceElement.PriceTO > a.PriceFrom && sourceElement.PriceTO <= a.PriceTO) ||
                                                                                      (sourceElement.PriceFrom <= a.PriceFrom && sourceElement.PriceTO >= a.PriceTO))
                   ))
                {
                    result.Add(element);
                }
            }

            return result;
        }

        /// <summary>
        /// Null entries in the array are skipped. The collections are cleared in place, so anything
        /// bound to them sees the change.
        /// </summary>
        public void ClearLists(ObservableCollection<ArticleDTO>[] collections)
        {
            foreach (var coll in collections)
            {
                if (coll != null)
                {
                    coll.Clear();
                }
            }
        }

        /// <summary>
        /// Returns a new collection without the listed Ids. The matched input items keep Id -1
        /// afterwards because they are edited in place. Article Ids must be unique, since a
        /// duplicate makes Dictionary.Add throw. An article whose Id is already -1 is also left out
        /// of the result.
        /// </summary>
        public ObservableCollection<ArticleDTO> RemoveListPositions(ObservableCollection<ArticleDTO> notAssignedArticles, IList<int> removedPositions)
        {
            //W nieprzypisanych oznacz Id jako -1 ktore sa do wyrzucenia 
            IDictionary<int, int> hashedTable = new Dictionary<int, int>();


            for (int i = 0; i < notAssignedArticles.Count; i++)
            {
                hashedTable.Add(notAssignedArticles[i].Id, i);
            }

            for (int i = 0; i < removedPositions.Count; i++)
            {
                if (hashedTable.ContainsKey(removedPositions[i]))
                {
                    //Kolekcja nieprzypisanych
                    notAssignedArticles[hashedTable[removedPositions[i]]].Id = -1;
                }
            }

            // The order of the remaining articles is kept.
            var result = new List<ArticleDTO>();
            for (int i = 0; i < notAssignedArticles.Count; i++)
            {
                if (notAssignedArticles[i].Id != -1)
                {
                    result.Add(notAssignedArticles[i]);
                }
            }

            return new ObservableCollection<ArticleDTO>(result);
        }

        /// <summary>
        /// Returns the IDs of intervals in pi that do not appear in rawObjects. For example, pi IDs
        /// {1, 2, 3} against raw IDs {2} give [1, 3]. A null input on either side gives an empty
        /// list.
        /// </summary>
        public List<int> AddPriceIntervalsToAlreadySavedCollection(PriceIntervals[] pi, object[] rawObjects)
        {
            var result = new List<int>();

            if (pi == null || rawObjects == null)
            {
                return result;
            }

            // rawObjects is cast to PriceIntervals[] here and the raw ID list is rebuilt for each
            // element of pi.
            foreach (var item in pi.Where(w => !(rawObjects as PriceIntervals[]).Select(s => s.ID).Contains(w.ID)))
            {
                result.Add(item.ID);
            }

            return result;
        }

        /// <summary>
        /// Keeps the articles whose Prefiks_Indeks matches no entry in toBeRemoved. A null or empty
        /// source, or a null toBeRemoved, gives an empty array.
        /// </summary>
        public PobieraczkaKsztaltowanieCenyBase[] ArticlesAllowedForUpdate(PobieraczkaKsztaltowanieCenyBase[] source, string[] toBeRemoved)
        {
            if (source == null || !source.Any() || toBeRemoved == null)
            {
                return new PobieraczkaKsztaltowanieCenyBase[] { };
            }

            try
            {
                return source.Where(w => !toBeRemoved.Any(a => a == w.Prefiks_Indeks)).ToArray();
            }
            catch (Exception)
            {
                // Any failure during filtering is rethrown as a plain Exception with this fixed
                // message.
                throw new Exception("Nie udało się sprawdzić artykułów");
            }
        }

        /// <summary>
        /// The removal is found through the children of each top-level child, so an ArticleGroup
        /// attached directly under the root is not examined. The loop stops at the first subtree
        /// where a match was found.
        /// </summary>
        public void RemoveArticleGroupFromTree(ArticleGroup ag, ITreeNode tree)
        {
            ITreeNode toBeRemove = null;
            bool foundAndRemoved = false;
            foreach (var item in tree.Children)
            {
                TreeBranchLookup(ag, item, ref toBeRemove, ref foundAndRemoved);

                if (toBeRemove != null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Depth-first search. A node is compared with ag only when it has no children, and only if
        /// its exact type is ArticleGroup with the same ID. The shared ref arguments make the first
        /// match win and stop every other level of the recursion.
        /// </summary>
        private void TreeBranchLookup(ArticleGroup ag, ITreeNode tree, ref ITreeNode toBeRemove, ref bool foundAndRemoved)
        {
            if (foundAndRemoved)
            {
                return;
            }

            for (int i = 0; i < tree.Children.Count; i++)
            {
                if (toBeRemove != null)
                {
                    return;
                }

                if (tree.Children[i] != null && tree.Children[i].Children.Any())
                {
                    TreeBranchLookup(ag, tree.Children[i], ref toBeRemove, ref foundAndRemoved);
                }
                else if (tree.Children[i].GetType() == typeof(ArticleGroup) && tree.Children[i].ID == ag.ID)
                {
                    toBeRemove = tree.Children[i];
                    break;
                }
            }

            // Only the direct parent of the match removes it and refreshes CounterChildren.
            // Setting foundAndRemoved keeps the enclosing calls, which still see toBeRemove set,
            // from removing it again.
            if (toBeRemove != null && !foundAndRemoved)
            {
                tree.RemoveChild(toBeRemove);
                tree.CounterChildren = tree.Children.Count();
                foundAndRemoved = true;
                return;
            }
        }
    }
}
