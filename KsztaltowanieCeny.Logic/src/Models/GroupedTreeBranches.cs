/*
 * Plain holder with one sequence per branch kind of the tree; it raises no notifications, and each
 * property stays null until it is assigned.
 */
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Models
{
    public class GroupedTreeBranches
    {
        public IEnumerable<DiscountGroup> DiscountGroup { get; set; }
        public IEnumerable<Rotation> Rotation { get; set; }
        public IEnumerable<PriceIntervals> PriceIntervals { get; set; }
        public IEnumerable<SubGroup> SubGroup { get; set; }
        public IEnumerable<General> General { get; set; }
    }
}
