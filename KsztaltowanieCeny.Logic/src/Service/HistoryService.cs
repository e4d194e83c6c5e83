/*
 * Passes history records between the logic layer and ZWInne, mapping each HistoryBase, each filter
 * and each result set with AutoMapper between the logic and repository model types. Reverting
 * changes is forwarded with its ids as given.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models.History;
using SelroTro.Zwrotnica;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Service
{
    public class HistoryService : IHistoryService
    {
        private readonly ZWInne _service;

        public HistoryService()
        {
            _service = new ZWInne();
        }

        public void CreateNew(HistoryBase h)
        {
            _service.CreateNew(AutoMapper.Mapper.Map<HistoryBase, KsztaltowanieCeny.Repository.Models.History.HistoryBase>(h));
        }

        /// <summary>
        /// Maps the whole batch and hands it to ZWInne in a single call.
        /// </summary>
        public void CreateNew(HistoryBase[] h)
        {
            _service.CreateNew(AutoMapper.Mapper.Map<HistoryBase[], KsztaltowanieCeny.Repository.Models.History.HistoryBase[]>(h));
        }

        public void Edit(HistoryBase h)
        {
            _service.Edit(AutoMapper.Mapper.Map<HistoryBase, KsztaltowanieCeny.Repository.Models.History.HistoryBase>(h));
        }

        /// <summary>
        /// Fetches positions for several change ids at once, while the string overload below does
        /// the same for one change.
        /// </summary>
        public IEnumerable<HistoryBase> GetAllPositions(IEnumerable<string> changesID)
        {
            return AutoMapper.Mapper.Map<IEnumerable<KsztaltowanieCeny.Repository.Models.History.HistoryBase>, IEnumerable<HistoryBase>>(_service.GetAllPositions(changesID));
        }

        public IEnumerable<HistoryBase> GetAllPositions(string change)
        {
            return AutoMapper.Mapper.Map<IEnumerable<KsztaltowanieCeny.Repository.Models.History.HistoryBase>, IEnumerable<HistoryBase>>(_service.GetAllPositions(change));
        }

        /// <summary>
        /// The filter is mapped to the repository type first, because the ZWInne call is given that
        /// type, and the simple rows it returns are mapped back.
        /// </summary>
        public IEnumerable<HistorySimple> GetAllPositionsSimpleView(HistoryFilters filter)
        {
            KsztaltowanieCeny.Repository.Models.History.HistoryFilters f =
                AutoMapper.Mapper.Map<KsztaltowanieCeny.Logic.Models.History.HistoryFilters, KsztaltowanieCeny.Repository.Models.History.HistoryFilters>(filter);

           return AutoMapper.Mapper.Map
               <IEnumerable<KsztaltowanieCeny.Repository.Models.History.HistorySimple>, IEnumerable<HistorySimple>>(_service.GetAllPositionsSimpleView(f));
        }

        /// <summary>
        /// Limits the revert to the listed article ids within one change and passes the user id
        /// along. The next overload reverts whole changes.
        /// </summary>
        public void RevertChanges(IEnumerable<int> articles, int userID, string changeID)
        {
            _service.RevertChanges(articles, userID, changeID);
        }

        public void RevertChanges(IEnumerable<string> changeID, int userID)
        {
            _service.RevertChanges(changeID, userID);
        }
    }
}
