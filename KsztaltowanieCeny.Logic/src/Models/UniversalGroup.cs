/*
 * Flat record with no change notification that gathers a group's id, name, check and success
 * flags, default value, a DiscountGroup reference, its BranchType and a PriceFrom to PriceTo
 * range.
 */
using KsztaltowanieCeny.Logic.Models.Enums;

namespace KsztaltowanieCeny.Logic.Models
{
    public class UniversalGroup
    {
        #region Constructors
        public UniversalGroup()
        {
            
        }
        #endregion

        #region Methods
        #endregion

        #region Properties
        public int ID { get; set; }

        public string Name { get; set; }
        public bool IsChecked { get; set; }
        public decimal DefaultValue { get; set; }
        public bool Success { get; set; }
        public DiscountGroup DiscountGroup { get; set; }
        public BranchType BranchType { get; set; }

        public decimal PriceFrom { get; set; }

        public decimal PriceTo { get; set; }
        #endregion

        #region Fields
        #endregion


    }
}
