// Stand-in for the data transfer objects of the SelroTro libraries (see README.md): only the
// members the project uses.
using System;

namespace SelroTro.MotoCls.Models.KsztaltowanieCeny
{
    public class GrupaArtykulDTO
    {
        public int ID { get; set; }
        public int ArticleID { get; set; }
        public int DiscountGroup { get; set; }
        public int PriceIntervals { get; set; }
        public int Rotation { get; set; }
        public int SubGroup { get; set; }
    }

    public class RotacjaDTO
    {
        public int ID { get; set; }
        public int Parent { get; set; }
        public string Name { get; set; }
        public decimal DefaultValue { get; set; }
    }

    public class PodgrupaRabatowaDTO
    {
        public int ID { get; set; }
        public int SubGroupParent { get; set; }
        public string Name { get; set; }
        public decimal DefaultValue { get; set; }
        public bool CzyNowa { get; set; }
    }

    public class PrzedzialCenowyDTO
    {
        public int przedzial_cenowy_id { get; set; }
        public string data { get; set; }
        public DateTime last_modified { get; set; }
    }

    public class DiscountRangeDTO
    {
        public int Id { get; set; }
        public string Data { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
    }

    public class HistoriaDTO
    {
        public int ID { get; set; }
        public DateTime DateTime { get; set; }
        public string Index { get; set; }
        public string Prefix { get; set; }
        public string Name { get; set; }
        public decimal OldValue { get; set; }
        public decimal NewValue { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string ChangeID { get; set; }
        public int ArticleID { get; set; }
    }

    public class KsztaltowanieCenyHistoryFilters
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }

    public class HistorySimple
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string ChangeID { get; set; }
        public DateTime Date { get; set; }
        public int Count { get; set; }
    }

    public class GenerowanieCenyDTO
    {
        public decimal podstawowa_cena_zbytu { get; set; }
        public string prefiks { get; set; }
        public string indeks { get; set; }
    }

    /// <summary>
    /// An article read for price generation: its base price, markup and current sale price.
    /// </summary>
    public class PobieraczkaKsztaltowanieCenyBase
    {
        public int ArticleId { get; set; }
        public string Prefiks { get; set; }
        public string Indeks { get; set; }
        public string Prefiks_Indeks { get { return Prefiks + Indeks; } }
        public decimal BasePrice { get; set; }
        public decimal SalesPrice { get; set; }
        public decimal Percentage { get; set; }
    }
}

namespace SelroTro.Ogolne.Dto.KsztaltowanieCeny
{
    public class DiscountGroupDTO
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public decimal DefaultValue { get; set; }
    }

    public class DiscountTreePositionDTO
    {
        public int DiscountGroup { get; set; }
        public int SubGroup { get; set; }
        public int Rotation { get; set; }
        public int PriceIntervals { get; set; }
    }

    public class ArticleDTO
    {
        public int Id { get; set; }
        public string Prefix_Index { get; set; }
        public decimal PurchasePrice { get; set; }
    }

    /// <summary>
    /// An article with its prices; BasePrice is the purchase base price, BaseSalesPrice the retail
    /// price and Precent the markup.
    /// </summary>
    public class PriceDTO
    {
        public int Id { get; set; }
        public int IdOrg { get; set; }
        public string Index { get; set; }
        public string Prefix { get; set; }
        public decimal BasePrice { get; set; }
        public decimal BaseSalesPrice { get; set; }
        public decimal SalesPriceFIFO { get; set; }
        public decimal SalesPriceLast { get; set; }
        public decimal SalesPriceAverage { get; set; }
        public decimal Precent { get; set; }
    }

    public class FiltersDTO
    {
        public string Index { get; set; }
        public string Prefix { get; set; }
        public decimal PriceFrom { get; set; }
        public decimal PriceTo { get; set; }
    }
}

namespace SelroTro.Ogolne.Slowniki.Models
{
    public enum DictionaryPositionType
    {
        DiscountGroup,
        SubGroup,
        Rotation,
        PriceIntervals
    }
}

namespace SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit
{
    /// <summary>
    /// A place in the discount tree; a level that is not used holds 0.
    /// </summary>
    public class DiscoutGroupPosition
    {
        public int DiscoutGroupId { get; set; }
        public int SubGroupId { get; set; }
        public int RotationId { get; set; }
        public int PriceIntervalId { get; set; }
    }
}
