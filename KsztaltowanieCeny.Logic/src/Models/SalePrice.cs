/*
 * Plain id and name pair for a sale price entry, with no change notification.
 */
namespace KsztaltowanieCeny.Logic.Models
{
    public class SalePrice
    {
        #region Constructors
        public SalePrice()
        {
            
        }
        #endregion

        #region Methods
        #endregion

        #region Properties
        public int Id { get; set; }
        public string Name { get; set; }
        #endregion

        #region Fields
        #endregion
    }
}
