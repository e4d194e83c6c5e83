// Stand-in for the SelroTro.MotoDB data sources (see README.md): each reads and writes its table
// of the stand-in database.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelroTro.MotoDB.KsztaltowanieCeny.Services
{
    /// <summary>
    /// Rows of one table, found by their id column.
    /// </summary>
    public abstract class TableSource<T>
    {
        protected readonly string Table;
        protected readonly string IdName;
        readonly string[] _idsSharedWith;

        protected TableSource(string table, string idName, params string[] idsSharedWith)
        {
            Table = table;
            IdName = idName;
            _idsSharedWith = idsSharedWith;
        }

        public void CreateNew(T position)
        {
            StandInDatabase.Add(Table, IdName, new object[] { position }, _idsSharedWith);
        }

        public void EditPosition(T position)
        {
            StandInDatabase.Edit(Table, IdName, position);
        }

        public T[] GetAllPositions()
        {
            return StandInDatabase.Read<T>(Table).ToArray();
        }

        public void RemovePositions(int[] ids)
        {
            StandInDatabase.Remove(Table, IdName, ids);
        }
    }

    public class ArticleGroupSource : TableSource<GrupaArtykulDTO>
    {
        public ArticleGroupSource() : base("grupy_artykulow", "ID") { }

        public void CreateNew(List<GrupaArtykulDTO> positions)
        {
            StandInDatabase.Add(Table, IdName, positions);
        }

        public GrupaArtykulDTO[] GetAllPositions(int articleId)
        {
            return GetAllPositions().Where(w => w.ArticleID == articleId).ToArray();
        }

        /// <summary>
        /// Removes the rows whose column of the given name holds one of the ids.
        /// </summary>
        public void RemovePositions(int[] ids, string name)
        {
            StandInDatabase.Remove(Table, name, ids);
        }
    }

    public class RotationSource : TableSource<RotacjaDTO>
    {
        public RotationSource() : base("rotacje", "ID") { }

        public RotacjaDTO[] GetAllPositions(int idOfSubGroup)
        {
            return GetAllPositions().Where(w => w.Parent == idOfSubGroup).ToArray();
        }

        public RotacjaDTO[] GetParentPosition()
        {
            return GetAllPositions(0);
        }
    }

    public class SubGroupSource : TableSource<PodgrupaRabatowaDTO>
    {
        public SubGroupSource() : base("podgrupy_rabatowe", "ID", "grupy_rabatowe") { }

        public PodgrupaRabatowaDTO[] GetAllPositions(int idOfParent)
        {
            return GetAllPositions().Where(w => w.SubGroupParent == idOfParent).ToArray();
        }

        public PodgrupaRabatowaDTO[] GetParentPosition()
        {
            return GetAllPositions(0);
        }
    }

    public class PriceIntervalSource : TableSource<PrzedzialCenowyDTO>
    {
        public PriceIntervalSource() : base("przedzialy_cenowe", "przedzial_cenowy_id") { }
    }

    public class DiscountRangeSource : TableSource<DiscountRangeDTO>
    {
        public DiscountRangeSource() : base("zakresy_rabatow", "Id") { }

        public void RemovePosition(int id)
        {
            RemovePositions(new[] { id });
        }

        /// <summary>
        /// The range kept for the given place in the tree, or null.
        /// </summary>
        public DiscountRangeDTO GetPosition(DiscoutGroupPosition position)
        {
            return GetAllPositions().FirstOrDefault(w =>
            {
                var d = JObject.Parse(w.Data);
                return (int)d["DiscountGroup"] == position.DiscoutGroupId && (int)d["SubGroup"] == position.SubGroupId
                    && (int)d["Rotation"] == position.RotationId && (int)d["PriceIntervals"] == position.PriceIntervalId;
            });
        }
    }

    public class HistorySource : TableSource<HistoriaDTO>
    {
        public HistorySource() : base("historia", "ID") { }

        public new void CreateNew(HistoriaDTO h)
        {
            CreateNew(new[] { h });
        }

        public void Edit(HistoriaDTO h)
        {
            EditPosition(h);
        }

        /// <summary>
        /// Saves the entries under one new change id, filling each article's id and name from its
        /// prefix and index, and the user's name.
        /// </summary>
        public void CreateNew(HistoriaDTO[] entries)
        {
            var changeId = Guid.NewGuid().ToString();
            var articles = StandInDatabase.Read<ArticleRow>("artykuly");
            var users = StandInDatabase.Read<User>("uzytkownicy");
            foreach (var e in entries)
            {
                var article = articles.FirstOrDefault(f => f.Prefix == e.Prefix && f.Index == e.Index);
                e.ArticleID = article?.Id ?? 0;
                e.Name = article?.Name;
                e.UserName = users.FirstOrDefault(f => f.Id == e.UserId)?.Name;
                e.ChangeID = changeId;
            }
            StandInDatabase.Add(Table, IdName, entries);
        }

        public HistoriaDTO[] GetAllPositions(IEnumerable<string> changesID)
        {
            return GetAllPositions().Where(w => changesID.Contains(w.ChangeID)).ToArray();
        }

        public HistoriaDTO[] GetAllPositions(string changeID)
        {
            return GetAllPositions(new[] { changeID });
        }

        /// <summary>
        /// One row per change made between the two days, both included.
        /// </summary>
        public HistorySimple[] GetAllPositionsSimpleView(KsztaltowanieCenyHistoryFilters filter)
        {
            return GetAllPositions()
                .Where(w => w.DateTime.Date >= filter.DateFrom.Date && w.DateTime.Date <= filter.DateTo.Date)
                .GroupBy(g => g.ChangeID)
                .Select(g => new HistorySimple { ChangeID = g.Key, UserID = g.First().UserId, UserName = g.First().UserName, Date = g.First().DateTime, Count = g.Count() })
                .ToArray();
        }

        public void RevertChanges(IEnumerable<int> articles, int userID, string changeID)
        {
            RecordRevert(GetAllPositions(changeID).Where(w => articles.Contains(w.ArticleID)), userID);
        }

        public void RevertChanges(IEnumerable<string> changeIDs, int userID)
        {
            RecordRevert(GetAllPositions(changeIDs), userID);
        }

        /// <summary>
        /// A revert is recorded as a new change that takes each price back.
        /// </summary>
        void RecordRevert(IEnumerable<HistoriaDTO> entries, int userID)
        {
            CreateNew(entries.Select(s => new HistoriaDTO { DateTime = DateTime.Now, Prefix = s.Prefix, Index = s.Index, OldValue = s.NewValue, NewValue = s.OldValue, UserId = userID }).ToArray());
        }
    }

    public class PriceChangeSource
    {
        /// <summary>
        /// Writes each article's new base sale price; prefix and index find the article.
        /// </summary>
        public void ChangePrice(GenerowanieCenyDTO[] prices)
        {
            var articles = StandInDatabase.Read<ArticleRow>("artykuly");
            foreach (var price in prices)
            {
                foreach (var article in articles.Where(w => w.Prefix == price.prefiks && w.Index == price.indeks))
                    article.BaseSalesPrice = price.podstawowa_cena_zbytu;
            }
            StandInDatabase.Write("artykuly", articles);
        }

        public void ReverPriceChange(IEnumerable<string> changesIDs)
        {
            PutOldPricesBack(new HistorySource().GetAllPositions(changesIDs));
        }

        /// <summary>
        /// Keys are article ids, values the change each article is taken back from.
        /// </summary>
        public void ReverPriceChange(Dictionary<int, string> changes)
        {
            PutOldPricesBack(new HistorySource().GetAllPositions(changes.Values)
                .Where(w => changes.TryGetValue(w.ArticleID, out var changeID) && changeID == w.ChangeID));
        }

        /// <summary>
        /// Latest entry first, so each article ends at the old price of its earliest entry.
        /// </summary>
        void PutOldPricesBack(IEnumerable<HistoriaDTO> entries)
        {
            var articles = StandInDatabase.Read<ArticleRow>("artykuly");
            foreach (var entry in entries.OrderByDescending(o => o.ID))
            {
                foreach (var article in articles.Where(w => w.Id == entry.ArticleID))
                    article.BaseSalesPrice = entry.OldValue;
            }
            StandInDatabase.Write("artykuly", articles);
        }
    }
}

namespace SelroTro.MotoDB.KsztaltowanieCeny.Services.Helpers
{
    public static class Converters
    {
        public static string ConverToJson(object model)
        {
            return JsonConvert.SerializeObject(model);
        }
    }
}
