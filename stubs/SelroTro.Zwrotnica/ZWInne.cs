// Stand-in for SelroTro.Zwrotnica.ZWInne (see README.md): hands the Repository-typed calls on to
// the project's own Repository services; discount groups, articles, their rotations and the error
// log come from the stand-in database.
using KsztaltowanieCeny.Repository.Models;
using KsztaltowanieCeny.Repository.Models.History;
using KsztaltowanieCeny.Repository.Services;
using KsztaltowanieCeny.Repository.Services.Branches;
using SelroTro.MotoDB;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.Zwrotnica
{
    public class ZWInne
    {
        const string DiscountGroups = "grupy_rabatowe";
        readonly ArticleGroupService _articleGroups = new ArticleGroupService();
        readonly SubGroupService _subGroups = new SubGroupService();
        readonly RotationService _rotations = new RotationService();
        readonly PriceIntervalsService _priceIntervals = new PriceIntervalsService();
        readonly HistoryService _history = new HistoryService();
        readonly PriceChangeService _prices = new PriceChangeService();

        #region Article groups
        public void CreateNew(ArticleGroup position) => _articleGroups.CreateNew(position);
        public void CreateNew(List<ArticleGroup> positions) => _articleGroups.CreateNew(positions);
        public void EditPosition(ArticleGroup position) => _articleGroups.EditPosition(position);
        public ArticleGroup[] GetAllArticleGroupPositions() => _articleGroups.GetAllPositions();
        public ArticleGroup[] GetAllArticleGroupPositions(int articleId) => _articleGroups.GetAllPositions(articleId);
        public ArticleGroup[] GetParentArticleGroupPosition() => _articleGroups.GetParentPosition();
        public void RemoveArticleGroupPositions(int[] ids) => _articleGroups.RemovePositions(ids);
        public void RemovePositions(int[] ids, string name) => _articleGroups.RemovePositions(ids, name);

        /// <summary>
        /// Removes the saved positions of the articles that are about to be saved again.
        /// </summary>
        public void RemoveSavedArticleGroupPositions(List<ArticleGroup> result, List<ArticleGroup> alreadySavedInDB)
        {
            _articleGroups.RemovePositions(alreadySavedInDB.Where(w => result.Any(a => a.ArticleID == w.ArticleID)).Select(s => s.ID).ToArray());
        }
        #endregion

        #region Discount groups
        public DiscountGroupDTO[] GetDiscountGroups() => StandInDatabase.Read<DiscountGroupDTO>(DiscountGroups).ToArray();
        public DiscountGroupDTO[] GetAllDiscountGroupPositions() => GetDiscountGroups();
        public DiscountGroupDTO[] GetAllDiscountGroupPositions(int id) => GetDiscountGroups().Where(w => w.ID == id).ToArray();
        public DiscountGroupDTO[] GetParentDiscountGroupPosition() => GetDiscountGroups();
        public DiscountGroupDTO GetPositionByGroupName(string name) => GetDiscountGroups().FirstOrDefault(f => f.Name == name);
        public void CreateNew(DiscountGroupDTO position) => StandInDatabase.Add(DiscountGroups, "ID", new object[] { position }, "podgrupy_rabatowe");
        public void EditPosition(DiscountGroupDTO position) => StandInDatabase.Edit(DiscountGroups, "ID", position);
        public void RemoveDiscountGroupPositions(int[] ids) => StandInDatabase.Remove(DiscountGroups, "ID", ids);
        #endregion

        #region Subgroups
        public SubGroup[] GetSubDiscountGroups() => _subGroups.GetAllPositions();
        public SubGroup[] GetAllSubgroupPositions() => _subGroups.GetAllPositions();
        public SubGroup[] GetAllSubgroupPositions(int idOfParent) => _subGroups.GetAllPositions(idOfParent);
        public SubGroup[] GetParentSubgroupPosition() => _subGroups.GetParentPosition();
        public void CreateNew(SubGroup position) => _subGroups.CreateNew(position);
        public void EditPosition(SubGroup position) => _subGroups.EditPosition(position);
        public void RemoveSubgroupPositions(int[] ids) => _subGroups.RemovePositions(ids);
        #endregion

        #region Rotations
        public Rotation[] GetRotations() => _rotations.GetAllPositions();
        public Rotation[] GetAllRotationPositions() => _rotations.GetAllPositions();
        public Rotation[] GetAllRotationPositions(int idOfSubGroup) => _rotations.GetAllPositions(idOfSubGroup);
        public Rotation[] GetParentRotationPosition() => _rotations.GetParentPosition();
        public void CreateNew(Rotation position) => _rotations.CreateNew(position);
        public void EditPosition(Rotation position) => _rotations.EditPosition(position);
        public void RemoveRotationPositions(int[] ids) => _rotations.RemovePositions(ids);

        /// <summary>
        /// The rotation classes the articles are marked with.
        /// </summary>
        public string[] ListOfArticlesRotations() => StandInDatabase.Read<ArticleRow>("artykuly").Select(s => s.Rotation).Distinct().ToArray();
        #endregion

        #region Price intervals
        public PriceIntervals[] GetPriceIntervals() => _priceIntervals.GetAllPositions();
        public PriceIntervals[] GetAllPriceIntervalsPositions() => _priceIntervals.GetAllPositions();
        public PriceIntervals[] GetAllPriceIntervalsPositions(int id) => _priceIntervals.GetAllPositions(id);
        public PriceIntervals[] GetParentPriceIntervalsPosition() => _priceIntervals.GetParentPosition();
        public PriceIntervals[] GetPositionsByDiscountGroup(int discountGroup) => _priceIntervals.GetPositionsByDiscountGroup(discountGroup);
        public void CreateNew(PriceIntervals position) => _priceIntervals.CreateNew(position);
        public void EditPosition(PriceIntervals position) => _priceIntervals.EditPosition(position);
        public void RemovePriceIntervalsPositions(int[] ids) => _priceIntervals.RemovePositions(ids);
        #endregion

        #region History and prices
        public void CreateNew(HistoryBase h) => _history.CreateNew(h);
        public void CreateNew(HistoryBase[] h) => _history.CreateNew(h);
        public void Edit(HistoryBase h) => _history.Edit(h);
        public HistoryBase[] GetAllPositions(IEnumerable<string> changesID) => _history.GetAllPositions(changesID);
        public HistoryBase[] GetAllPositions(string changeID) => _history.GetAllPositions(changeID);
        public HistorySimple[] GetAllPositionsSimpleView(HistoryFilters filter) => _history.GetAllPositionsSimpleView(filter);
        public void RevertChanges(IEnumerable<int> articles, int userID, string changeID) => _history.RevertChanges(articles, userID, changeID);
        public void RevertChanges(IEnumerable<string> changeIDs, int userID) => _history.RevertChanges(changeIDs, userID);
        public void ChangePrice(PriceGeneratorDictionary[] priceList) => _prices.ChangePrice(priceList);
        public void ReverPriceChange(IEnumerable<string> changesIDs) => _prices.ReverPriceChange(changesIDs);
        public void ReverPriceChange(string dictionaryChanges) => _prices.ReverPriceChange(dictionaryChanges);

        /// <summary>
        /// The given articles with their prices; the warehouse is not kept by the stand-in, and a
        /// filter, when given, narrows them by prefix and index.
        /// </summary>
        public IEnumerable<PriceDTO> GetArticleByID(int[] ids, int warehouseID, FiltersDTO filters)
        {
            return StandInDatabase.Read<ArticleRow>("artykuly").Where(w => ids.Contains(w.Id)
                && (filters == null || ((string.IsNullOrEmpty(filters.Prefix) || w.Prefix == filters.Prefix) && (string.IsNullOrEmpty(filters.Index) || w.Index == filters.Index))));
        }
        #endregion

        public void SaveExceptionInDB(string functionName, string description, Exception inner) => new SaveException().SaveExceptionInDB(functionName, description, inner);
    }
}
