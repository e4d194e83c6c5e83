/*
 * Discount-group tree node that carries a GroupName beside the Name it inherits from TreeNode; the
 * two values are stored separately.
 */
using System;

namespace KsztaltowanieCeny.Logic.Models
{
    public class DiscountGroup : TreeNode
    {

        #region Constructors
        public DiscountGroup()
        {
            
        }
        #endregion

        #region Methods
        #endregion

        #region Properties
        public string GroupName
        {
            get
            {
                return _groupName;
            }


            set
            {
                // Ordinal comparison is case-sensitive, so changing "abc" to "ABC" notifies, while
                // null to null returns early.
                if (string.Equals(_groupName, value, StringComparison.Ordinal)) { return; }

                _groupName = value;
                RaisePropertyChanged(properties.GroupName);
            }
        }

        #endregion

        #region Fields
        private string _groupName;

        #endregion


    }
}
