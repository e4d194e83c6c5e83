/*
 * Backs the rotation management window. It loads rotations from RotationLogicService, keeps only
 * those with GroupID 0 sorted by name, and links each one to a discount group or subgroup whose ID
 * matches its GroupID. The add, edit and delete commands act on the rotations the user checked
 * (IsCheckedInMenu). Add and edit open windows through the injected IWindowManager. Each command
 * reloads the list afterwards, so the view shows what the service now returns. The three logic
 * services are created directly in the constructor.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Helpers;

using System.Collections.ObjectModel;
using KsztaltowanieCeny.UI.Models;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmZarzadzanieRotacjamiViewModel : ViewModelBase
    {
        /// <summary>
        /// Bound to the reload button; it runs the same reload that follows every add, edit or
        /// delete.
        /// </summary>
        private RelayCommand _reloadSubGroupsWithRottationsCommand;
        private RelayCommand<object> _addRotationCommand;
        private RelayCommand<object> _editRotationCommand;
        private RelayCommand<object> _deleteSelectedRotationsCommand;

        private ObservableCollection<Rotation> _rotations;
        private Action _closeAction;

        /// <summary>
        /// Used only to look up parent groups for the loaded rotations.
        /// </summary>
        private readonly IBranch<DiscountGroup> _discountGroupService;
        private readonly IBranch<SubGroup> _subGroupService;
        private readonly IBranch<Rotation> _rotationService;

        /// <summary>
        /// Injected window manager that opens the add and edit windows.
        /// </summary>
        private IWindowManager _windowManager;

        public RelayCommand ReloadSubGroupsWithRottationsCommand
        {
            get => _reloadSubGroupsWithRottationsCommand;
            set
            {
                if (Equals(_reloadSubGroupsWithRottationsCommand, value))
                {
                    return;
                }
                _reloadSubGroupsWithRottationsCommand = value;
                RaisePropertyChanged("ReloadSubGroupsWithRottationsCommand");
            }
        }

        public RelayCommand<object> AddRotationCommand
        {
            get => _addRotationCommand;
            set
            {
                if (Equals(_addRotationCommand, value))
                {
                    return;
                }
                _addRotationCommand = value;
                RaisePropertyChanged("AddRotationCommand");
            }
        }

        public RelayCommand<object> EditRotationCommand
        {
            get => _editRotationCommand;
            set
            {
                if (Equals(_editRotationCommand, value))
                {
                    return;
                }
                _editRotationCommand = value;
                RaisePropertyChanged("EditRotationCommand");
            }
        }
        public RelayCommand<object> DeleteSelectedRotationsCommand
        {
            get => _deleteSelectedRotationsCommand;
            set
            {
                if (Equals(_deleteSelectedRotationsCommand, value))
                {
                    return;
                }
                _deleteSelectedRotationsCommand = value;
                RaisePropertyChanged("DeleteSelectedRotationsCommand");
            }
        }

        public ObservableCollection<Rotation> Rotations
        {
            get => _rotations;
            set
            {
                if (Equals(_rotations, value))
                {
                    return;
                }
                _rotations = value;
                RaisePropertyChanged("Rotations");
            }
        }
        public Action CloseAction
        {
            get => _closeAction;
            set
            {
                if (Equals(_closeAction, value))
                {
                    return;
                }
                _closeAction = value;
                RaisePropertyChanged("CloseAction");
            }
        }

        /// <summary>
        /// Rotations must be created by InitializeDataOnStart before the first reload, because the
        /// reload starts by clearing the existing collection.
        /// </summary>
        public FmZarzadzanieRotacjamiViewModel(IWindowManager windowManager)
        {
            // Komendy
            ReloadSubGroupsWithRottationsCommand = new RelayCommand(OnReloadSubGroupsButtonClick);
            AddRotationCommand = new RelayCommand<object>(OnAddRotationCommand);
            EditRotationCommand = new RelayCommand<object>(OnEditRotationCommand);
            DeleteSelectedRotationsCommand = new RelayCommand<object>(OnDeleteSelectedRotationsCommand);

            // Serwisy rotacji, grup dyskontowych i podgrup
            _rotationService = new RotationLogicService();
            _discountGroupService = new DiscountGroupLogicService();
            _subGroupService = new SubGroupLogicService();

            // Okna
            _windowManager = windowManager;

            InitializeDataOnStart();
            OnReloadSubGroupsButtonClick();
        }

        /// <summary>
        /// Zainicjalizuj pola przy starcie
        /// </summary>
        private void InitializeDataOnStart()
        {
            Rotations = new ObservableCollection<Rotation>();
        }

        /// <summary>
        /// Przeładuj listę rotacji
        /// </summary>
        private void OnReloadSubGroupsButtonClick()
        {
            Rotations.Clear();
            // Utwórz liste tylko dla rotacji
            var rotations = _rotationService.GetAllPositions()
                .Where(w => w.GroupID == 0)
                .OrderBy(o => o.Name)
                .ToArray();

            // A new collection replaces the old one, which raises a change notification for the
            // whole list.
            Rotations = new ObservableCollection<Rotation>(rotations);

            // Runs after the list is replaced, so the parents are set on the rotations now shown.
            AssaignParrentToRotation();
        }

        /// <summary>
        /// Usuń
        /// </summary>
        /// <param name="obj"></param>
        private void OnDeleteSelectedRotationsCommand(object obj)
        {
            // IDs of the checked rotations; with none checked, nothing is removed and no reload
            // happens.
            var RotationIDSToDelete = Rotations.Where(w => w.IsCheckedInMenu).Select(s => s.ID).ToArray();
            if (RotationIDSToDelete != null && RotationIDSToDelete.Any())
            {
                // All checked IDs go to the service in one call, and then the list is read again
                // from the service.
                _rotationService.RemovePosition(RotationIDSToDelete);
                OnReloadSubGroupsButtonClick();
            }
        }
        /// <summary>
        /// Edytuj
        /// </summary>
        /// <param name="obj"></param>
        private void OnEditRotationCommand(object obj)
        {
            // selected is a deferred query over Rotations, evaluated again by the loop below.
            var selected = Rotations.Where(i => i.IsCheckedInMenu);
            if (selected != null && selected.Any())
            {
                // One edit window is opened per checked rotation, in list order, each with its own
                // RotationHandler in editing mode that carries that rotation.
                foreach (var element in selected) // Otworz okno do edycji rotacji
                {
                    // Przekazywana rotacja jest by edytować na tej podstawie
                    RotationHandler rh = new RotationHandler() { WindowManager = new WindowManager(), Mode = Mode.Editing, SingleRotation = element };
                    _windowManager.OpenWindowToAddOrEditRotations(rh);
                }
                // Reloads once, after all window calls have returned, so the list is read again
                // from the service.
                OnReloadSubGroupsButtonClick();
            }
        }

        /// <summary>
        /// Dodaj
        /// </summary>
        /// <param name="obj"></param>
        private void OnAddRotationCommand(object obj)
        {
            // Rotations is set in the constructor, so the add window opens in adding mode with no
            // rotation passed, and the list is reloaded afterwards.
            if (Rotations != null)
            {
                // Otworz okno do dodania rotacji
                RotationHandler rh = new RotationHandler() { WindowManager = new WindowManager(), Mode = Mode.Adding };
                _windowManager.OpenWindowToAddOrEditRotations(rh);
                OnReloadSubGroupsButtonClick();
            }
        }

        /// <summary>
        /// Przypisz do grup nazwy
        /// </summary>
        private void AssaignParrentToRotation()
        {
            // With no rotations, the group services are not called.
            if (Rotations == null || !Rotations.Any())
            {
                return;
            }

            // All discount groups and subgroups are fetched once per reload, not once per
            // rotation.
            var dGs = _discountGroupService.GetAllPositions();
            var sgs = _subGroupService.GetAllPositions();

            foreach (var element in Rotations)
            {
                // Both lookups use the rotation's GroupID; when a discount group and a subgroup
                // share that ID, the discount group is chosen.
                var parentDiscountGroup = dGs.Where(w => w.ID == element.GroupID).FirstOrDefault();
                var parentSubGroup = sgs.Where(w => w.ID == element.GroupID).FirstOrDefault();
                if (parentDiscountGroup != null)
                {
                    // The prefix is added only when missing, so a name already starting with it is
                    // not prefixed twice; for example "A1" becomes "  rodzic: A1". The subgroup
                    // branch below does the same.
                    parentDiscountGroup.Name = parentDiscountGroup.Name.StartsWith("  rodzic: ") ? parentDiscountGroup.Name : "  rodzic: " + parentDiscountGroup.Name;
                    element.Parent = parentDiscountGroup;
                }
                else if (parentSubGroup != null)
                {
                    parentSubGroup.Name = parentSubGroup.Name.StartsWith("  rodzic: ") ? parentSubGroup.Name : "  rodzic: " + parentSubGroup.Name;
                    element.Parent = parentSubGroup;
                }
            }
        }
    }
}
