/*
 * Sub-group tree node that loads its rotations lazily. Setting IsExpanded to true first raises the
 * notification. It then asks a new RotationLogicService for the positions under this node's ID and
 * replaces Rotations with a fresh collection. If the sub group is already checked in the menu, it
 * checks every loaded rotation.
 */
using System.Collections.ObjectModel;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service.Branches;

namespace KsztaltowanieCeny.Logic.Models
{
    public class SubGroup : TreeNode
    {
        #region Constructors
 

        public SubGroup()
        {
            
        }
        #endregion

        #region Methods
        #endregion

        #region Properties
        public int SubGroupParent
        {
            get
            {
                return _subGroupParent;
            }


            set
            {
                if (_subGroupParent == value) { return; }

                _subGroupParent = value;
                RaisePropertyChanged(properties.SubGroupParent);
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

        private bool _isExpanded;
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }


            set
            {
                if (_isExpanded == value) { return; }

                _isExpanded = value;
                RaisePropertyChanged(properties.IsExpanded);
                // Only expanding loads. Collapsing keeps the current Rotations, and each later
                // expand queries the service again and discards the old list.
                if (_isExpanded)
                {
                    var srv = new RotationLogicService();
                    // A new collection instance never equals the old one, so the Rotations setter
                    // always raises its notification here.
                    Rotations = new ObservableCollection<Rotation>(srv.GetAllPositions(ID));
                    // The check state is copied only at load time; later changes to
                    // IsCheckedInMenu are not pushed into rotations that are already loaded.
                    if (IsCheckedInMenu)
                    {
                        foreach (var item in Rotations)
                        {
                            item.IsCheckedInMenu = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Starts as an empty collection, so Rotations is not null before the first expand.
        /// </summary>
        private ObservableCollection<Rotation> _rotations = new ObservableCollection<Rotation>();
        public ObservableCollection<Rotation> Rotations
        {
            get
            {
                return _rotations;
            }


            set
            {
                if (Equals(_rotations, value)) { return; }

                _rotations = value;
                RaisePropertyChanged(properties.Rotations);
            }
        }

        #endregion

        #region Fields

        private int _subGroupParent;

        private bool _isCheckedinMenu;

   

        #endregion



    }
}
