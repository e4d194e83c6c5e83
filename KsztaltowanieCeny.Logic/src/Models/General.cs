/*
 * Top-level group node that adds a group name, a numeric group id and a menu check flag to
 * TreeNode. Each of these raises PropertyChanged only when its value actually changes.
 */
using System;

namespace KsztaltowanieCeny.Logic.Models
{
    public class General : TreeNode
    {

        #region Constructors
        public General()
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
                // Same ordinal rule as DiscountGroup.GroupName: null and an empty string count as
                // different, so going from null to "" notifies.
                if (string.Equals(_groupName, value, StringComparison.Ordinal)) { return; }

                _groupName = value;
                RaisePropertyChanged(properties.GroupName);
            }
        }

        public int GroupID
        {
            get
            {
                return _groupID;
            }


            set
            {
                if (_groupID == value) { return; }

                _groupID = value;
                RaisePropertyChanged(properties.GroupID);
            }
        }

        public bool IsCheckedInMenu
        {
            get
            {
                return _isCheckedinMenu;
            }


            set
            {
                if (_isCheckedinMenu == value) { return; }

                _isCheckedinMenu = value;
                RaisePropertyChanged(properties.IsCheckedInMenu);
            }
        }


        #endregion

        #region Fields
        private string _groupName;

        private int _groupID;

        /// <summary>
        /// Starts false, so setting IsCheckedInMenu to false on a new node raises nothing.
        /// </summary>
        private bool _isCheckedinMenu;

        #endregion
    }
}
