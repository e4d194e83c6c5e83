/*
 * Plain data holder that groups a tree node, price DTOs, sale price definitions, a headquarter ID
 * and an array of article IDs so they can travel together as one object.
 */
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System.Collections.Generic;

using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class PriceGenerator
    {
        public TreeNode TreeNode { get; set; }
        public List<PriceDTO> PriceGeneratorDictionary { get; set; }
        public List<SalePrice> SalePriceName { get; set; }
        public int HeadquarterID { get; set; }
        public int[] ArticlesIds { get; set; }
    }
}
