// Stand-in for SelroTro.Zwrotnica.ZWSlowniki (see README.md): keeps the discount-group dictionary
// entries in a table of the stand-in database.
using Newtonsoft.Json;
using SelroTro.MotoDB;
using SelroTro.Ogolne.Slowniki.Models;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using System.Linq;

namespace SelroTro.Zwrotnica
{
    public class ZWSlowniki
    {
        const string Table = "slownik_grup_rabatowych";

        public class Entry
        {
            public int ID { get; set; }
            public DictionaryPositionType Type { get; set; }
            public DiscoutGroupPosition Position { get; set; }
            public string Data { get; set; }
        }

        public void SaveNewBasedOnParentValue(object additionalData, DictionaryPositionType positionType, DiscoutGroupPosition position)
        {
            StandInDatabase.Add(Table, "ID", new object[] { new Entry { Type = positionType, Position = position, Data = JsonConvert.SerializeObject(additionalData) } });
        }

        public void RemoveDiscoutGroupFromDictionary(DiscoutGroupPosition position, DictionaryPositionType positionType)
        {
            StandInDatabase.Write(Table, StandInDatabase.Read<Entry>(Table).Where(w => !(w.Type == positionType
                && w.Position.DiscoutGroupId == position.DiscoutGroupId && w.Position.SubGroupId == position.SubGroupId
                && w.Position.RotationId == position.RotationId && w.Position.PriceIntervalId == position.PriceIntervalId)));
        }
    }
}
