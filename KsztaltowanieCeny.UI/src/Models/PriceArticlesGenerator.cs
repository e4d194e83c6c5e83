/*
 * Pairs a tree node with a headquarter ID and holds data only.
 */
using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.UI.Models
{
    public class PriceArticlesGenerator
    {
        public TreeNode TreeNode { get; set; }
        public int HeadquarterID { get; set; }
    }
}
