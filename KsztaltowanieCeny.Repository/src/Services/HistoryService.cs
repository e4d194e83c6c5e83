using System.Collections.Generic;
using KsztaltowanieCeny.Repository.Models.History;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using AutoMapper;

namespace KsztaltowanieCeny.Repository.Services
{
    /// <summary>
    /// Thin wrapper over HistorySource that converts between HistoryBase and the history DTOs
    /// through the static AutoMapper configuration, which must already hold these maps.
    /// </summary>
    public class HistoryService
    {
        readonly HistorySource _service;

        /// <summary>
        /// Obsługa tabeli Historia 
        /// </summary>
        public HistoryService()
        {
            _service = new HistorySource();
        }


        /// <summary>
        /// Zapis zmian
        /// </summary>
        /// <param name="h"></param>
        public void CreateNew(HistoryBase h)
        {
            // Maps one entry to its DTO before saving, so a HistoryBase to HistoriaDTO map has to
            // be registered.
            _service.CreateNew(Mapper.Map<HistoryBase, SelroTro.MotoCls.Models.KsztaltowanieCeny.HistoriaDTO>(h));
        }

        /// <summary>
        /// Zapis dla grupy pozycji
        /// </summary>
        /// <param name="h"></param>
        public void CreateNew(HistoryBase[] h)
        {
            // Writes a whole batch in one call to the source instead of saving each entry
            // separately.
            _service.CreateNew(Mapper.Map<HistoryBase[], SelroTro.MotoCls.Models.KsztaltowanieCeny.HistoriaDTO[]>(h));
        }

        /// <summary>
        /// Aktualizacja pozycji tablicy historii
        /// </summary>
        /// <param name="h"></param>
        public void Edit(HistoryBase h)
        {
            _service.Edit(Mapper.Map<HistoryBase, SelroTro.MotoCls.Models.KsztaltowanieCeny.HistoriaDTO>(h));
        }

        /// <summary>
        /// Zwraca wszystkie zmiany dla podanych zmian
        /// </summary>
        /// <param name="changesID"></param>
        /// <returns></returns>
        public HistoryBase[] GetAllPositions(IEnumerable<string> changesID)
        {
            // Fetches the entries of several change identifiers in one call and maps the result
            // array back to HistoryBase.
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.HistoriaDTO[], HistoryBase[]>(_service.GetAllPositions(changesID));
        }

        /// <summary>
        /// Zwraca pozycje po identyfikatorze zmiany
        /// </summary>
        /// <param name="changeID"></param>
        /// <returns></returns>
        public HistoryBase[] GetAllPositions(string changeID)
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.HistoriaDTO[], HistoryBase[]>(_service.GetAllPositions(changeID));
        }

        /// <summary>
        /// Zwraca dla każdej operacji uproszczoną wersję zmian
        /// </summary>
        /// <returns></returns>
        public HistorySimple[] GetAllPositionsSimpleView(HistoryFilters filter)
        {
            // Filters are translated to the source filter type first, so any new filter property
            // needs a matching entry in that map.
            var f = Mapper.Map<HistoryFilters, SelroTro.MotoCls.Models.KsztaltowanieCeny.KsztaltowanieCenyHistoryFilters>(filter);
            // Returns one summary row per operation, as built by the source, not one row per
            // article.
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.HistorySimple[], HistorySimple[]>(_service.GetAllPositionsSimpleView(f));
        }

        /// <summary>
        /// Cofnięcie zmiany dla podanych artykułów
        /// </summary>
        /// <param name="articles"></param>
        /// <param name="userID"></param>
        /// <param name="changeID"></param>
        public void RevertChanges(IEnumerable<int> articles, int userID, string changeID)
        {
            // Reverts only the listed articles within one change and passes the user identifier on
            // to the source.
            _service.RevertChanges(articles, userID, changeID);
        }

        /// <summary>
        /// Cofnięcie zmiany wielu operacji
        /// </summary>
        /// <param name="changeIDs"></param>
        /// <param name="userID"></param>
        public void RevertChanges(IEnumerable<string> changeIDs, int userID)
        {
            // Reverts every article of each listed change identifier.
            _service.RevertChanges(changeIDs, userID);
        }
    }
}
