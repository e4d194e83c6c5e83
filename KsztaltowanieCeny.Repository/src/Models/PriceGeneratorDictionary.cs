/*
 * One generated price per index and prefix: the old and new detal values, a percentage and a sales
 * price.
 */
namespace KsztaltowanieCeny.Repository.Models
{
    public class PriceGeneratorDictionary
    {
        public string Index { get; set; }
        public string Prefix { get; set; }
        public decimal OldDetal { get; set; }
        public decimal NewDetal { get; set; }
        public decimal Percentage { get; set; }
        public decimal SalesPrice { get; set; }
    }
}
