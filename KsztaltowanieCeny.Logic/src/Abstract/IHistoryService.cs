/*
 * Contract for storing and reading price-change history: entries can be created singly or in
 * batches, edited, fetched by one or more change IDs, or listed as simple views through filters.
 */
using System;
using System.Collections.Generic;
using KsztaltowanieCeny.Logic.Models.History;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IHistoryService
    {
        void CreateNew(HistoryBase h);

        void CreateNew(HistoryBase[] h);

        void Edit(HistoryBase h);

        IEnumerable<HistoryBase> GetAllPositions(IEnumerable<String> changesID);

        IEnumerable<HistorySimple> GetAllPositionsSimpleView(HistoryFilters filter);

        IEnumerable<HistoryBase> GetAllPositions(String change);

        /// <summary>
        /// Both revert overloads take the user ID, with either a set of article IDs within one
        /// change or several change IDs.
        /// </summary>
        void RevertChanges(IEnumerable<int> articles, int userID, string changeID);

        void RevertChanges(IEnumerable<String> changeID, int userID);
    }
}
