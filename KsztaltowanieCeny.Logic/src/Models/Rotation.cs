/*
 * Rotation tree node that holds a group id and a menu check flag on top of TreeNode. SubGroup
 * loads these into its Rotations when it expands. It may then set IsCheckedInMenu on each one,
 * which raises PropertyChanged for every item whose flag was false.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models.Enums;

namespace KsztaltowanieCeny.Logic.Models
{
    public class Rotation : TreeNode
    {
        #region Constructors
        public Rotation()
        {

        }
        #endregion

        #region Methods
        #endregion

        #region Properties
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
                // Returns early on an equal value, so checking an already checked rotation again
                // raises nothing.
                if (_isCheckedinMenu == value) { return; }

                _isCheckedinMenu = value;
                RaisePropertyChanged(properties.IsCheckedInMenu);
            }
        }

        #endregion

        #region Fields
        private int _groupID;

        private bool _isCheckedinMenu;

        #endregion


    }
}
