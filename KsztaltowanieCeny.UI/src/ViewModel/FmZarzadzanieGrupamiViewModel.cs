/*
 * Lists discount groups or subgroups for a management window and runs add, edit, remove and search
 * actions on them. The constructor takes services, labels and the branch type from a
 * GroupManagementDictionary, binds the four RelayCommands and loads the list once. Each command
 * dispatches on the fixed branch type. Adding and editing open a window through the window
 * manager, and removing goes through the remove service. All three then relabel the close button
 * and rebuild UniversalGroup from the services. DiscountGroups and SubGroups hold the raw
 * positions that UniversalGroup is built from, and that edit, remove and parent lookup search by
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;

namespace KsztaltowanieCeny.UI.ViewModel
{
    /// <summary>
    /// Bound view model whose UniversalGroup feeds the visible list; rows with IsChecked set are
    /// the targets of edit and remove.
    /// </summary>
    public class FmZarzadzanieGrupamiViewModel : ViewModelBase
    {
        /// <summary>
        /// Fixed at construction; selects which branch every command and every load works on.
        /// </summary>
        private readonly BranchType _type;
        private readonly IWindowManager _windowManager;
        private readonly IRemoveBranch _removeService;
        private readonly IBranch<DiscountGroup> _dgService;
        private readonly IBranch<SubGroup> _sgService;
        private readonly IOnScreenCommunication _communication;
        /// <summary>
        /// Passed into every GroupHandler so add and edit windows share this instance; it is also
        /// told about each removed discount group.
        /// </summary>
        private readonly IDictionaryDiscoutGroupManager _dictionaryDiscoutGroupService;

        private string _title;
        /// <summary>
        /// Initial close label; after any add, edit or remove it is replaced with another label.
        /// </summary>
        private string _closeButton = "Anuluj";
        private string _middleText;
        private string _groupNameButton;
        private string _editGroupNameButton;
        private string _removeGroupNameButton;
        private Action _closeAction;
        /// <summary>
        /// Starts empty so the first filter always extends it and needs no reload.
        /// </summary>
        private string _oldValue = string.Empty;
        private string _searchFilter;
        private List<DiscountGroup> _discountGroups;
        private List<SubGroup> _subGroups;
        /// <summary>
        /// Replaced by a new collection on each load or search rather than edited in place, so the
        /// setter's change notification is what refreshes the binding.
        /// </summary>
        private ObservableCollection<UniversalGroup> _universalGroup;

        public string Title
        {
            get { return _title; }
            set
            {
                // Ordinal comparison skips PropertyChanged when the text is identical; the other
                // string setters follow the same rule, and the reference-typed setters use Equals.
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                RaisePropertyChanged();
            }
        }

        public string CloseButton
        {
            get { return _closeButton; }
            set
            {
                if (string.Equals(_closeButton, value, StringComparison.Ordinal)) return;
                _closeButton = value;
                RaisePropertyChanged();
            }
        }

        public string MiddleText
        {
            get { return _middleText; }
            set
            {
                if (string.Equals(_middleText, value, StringComparison.Ordinal)) return;
                _middleText = value;
                RaisePropertyChanged();
            }
        }

        public string GroupNameButton
        {
            get { return _groupNameButton; }
            set
            {
                if (string.Equals(_groupNameButton, value, StringComparison.Ordinal)) return;
                _groupNameButton = value;
                RaisePropertyChanged();
            }
        }

        public string EditGroupNameButton
        {
            get { return _editGroupNameButton; }
            set
            {
                if (string.Equals(_editGroupNameButton, value, StringComparison.Ordinal)) return;
                _editGroupNameButton = value;
                RaisePropertyChanged();
            }
        }

        public string RemoveGroupNameButton
        {
            get { return _removeGroupNameButton; }
            set
            {
                if (string.Equals(_removeGroupNameButton, value, StringComparison.Ordinal)) return;
                _removeGroupNameButton = value;
                RaisePropertyChanged();
            }
        }

        public Action CloseAction
        {
            get { return _closeAction; }
            set
            {
                // CloseGroup invokes this delegate directly, so the view must assign it before the
                // close command runs.
                if (Equals(_closeAction, value)) return;
                _closeAction = value;
                RaisePropertyChanged();
            }
        }

        private string OldValue
        {
            get { return _oldValue; }
            set
            {
                if (string.Equals(_oldValue, value, StringComparison.Ordinal)) return;
                _oldValue = value;
                RaisePropertyChanged();
            }
        }

        public string SearchFilter
        {
            get { return _searchFilter; }
            set
            {
                if (string.Equals(_searchFilter, value, StringComparison.Ordinal)) return;

                _searchFilter = value;
                RaisePropertyChanged();
                // Runs only on a real change and after the notification, so each edit of the
                // search box filters once.
                SearchValue(_searchFilter);
            }
        }

        private List<DiscountGroup> DiscountGroups
        {
            get { return _discountGroups; }
            set
            {
                if (Equals(_discountGroups, value)) return;
                _discountGroups = value;
                RaisePropertyChanged();
            }
        }

        private List<SubGroup> SubGroups
        {
            get { return _subGroups; }
            set
            {
                if (Equals(_subGroups, value)) return;
                _subGroups = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<UniversalGroup> UniversalGroup
        {
            get { return _universalGroup; }
            set
            {
                if (Equals(_universalGroup, value)) return;
                _universalGroup = value;
                RaisePropertyChanged();
            }
        }

        private RelayCommand _addNewGroupCommand;
        private RelayCommand _editGroupCommand;
        private RelayCommand _deleteSelectedGroupCommand;
        private RelayCommand _closeGroupCommand;

        public RelayCommand AddNewGroupCommand
        {
            get { return _addNewGroupCommand; }
            set
            {
                if (Equals(_addNewGroupCommand, value)) return;
                _addNewGroupCommand = value;
                RaisePropertyChanged();
            }
        }

        public RelayCommand EditGroupCommand
        {
            get { return _editGroupCommand; }
            set
            {
                if (Equals(_editGroupCommand, value)) return;
                _editGroupCommand = value;
                RaisePropertyChanged();
            }
        }

        public RelayCommand DeleteSelectedGroupCommand
        {
            get { return _deleteSelectedGroupCommand; }
            set
            {
                if (Equals(_deleteSelectedGroupCommand, value)) return;
                _deleteSelectedGroupCommand = value;
                RaisePropertyChanged();
            }
        }

        public RelayCommand CloseGroupCommand
        {
            get { return _closeGroupCommand; }
            set
            {
                if (Equals(_closeGroupCommand, value)) return;
                _closeGroupCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Services and labels are copied from gmd first; _type must be set before LoadData at the
        /// end, because loading dispatches on it.
        /// </summary>
        public FmZarzadzanieGrupamiViewModel(GroupManagementDictionary gmd)
        {
            _windowManager = gmd.WindowManager;
            _removeService = gmd.RemoveService;
            _dgService = gmd.DgService;
            _sgService = gmd.SgService;
            _type = gmd.BranchType;
            GroupNameButton = gmd.GroupNameButton;
            EditGroupNameButton = gmd.EditGroupNameButton;
            RemoveGroupNameButton = gmd.RemoveGroupNameButton;
            // When no manager is supplied, a new DictionaryDiscoutGroupManager is created and then
            // shared with every window this view model opens.
            _dictionaryDiscoutGroupService = gmd.DictionaryDiscoutGroupService ?? new DictionaryDiscoutGroupManager();
            // Built on the same window manager that opens the add and edit windows.
            _communication = new OnScreenCommunication(gmd.WindowManager);

            Title = gmd.Title;

            AddNewGroupCommand = new RelayCommand(() => { AddNewGroup(); });
            CloseGroupCommand = new RelayCommand(() => { CloseGroup(); });
            EditGroupCommand = new RelayCommand(() => { EditGroup(); });
            DeleteSelectedGroupCommand = new RelayCommand(() => { RemoveGroup(); });
            LoadData();
        }

        /// <summary>
        /// Removes every checked row of the current branch, then confirms and reloads. With nothing
        /// checked the loop does nothing, but the confirmation, relabel and reload still happen.
        /// Branch types other than DiscountGroup and SubGroup throw before anything is removed.
        /// </summary>
        private void RemoveGroup()
        {
            switch (_type)
            {
                case BranchType.DiscountGroup:
                    RemoveDiscountGroup();
                    break;
                case BranchType.SubGroup:
                    RemoveSubGroup();
                    break;
                default:
                    throw new Exception("Nie rozpoznano gałęzi");
            }

            CloseButton = "Zamknij";

            // Called once per command after all removals, regardless of how many rows were
            // checked.
            _communication.ConfirmDeleteOperation();

            ReloadMainTreeData();
        }

        /// <summary>
        /// Opens one edit window per checked row, then reloads so changes made in those windows
        /// appear. The reload rebuilds UniversalGroup from the services, so check marks and a
        /// filtered view are replaced by the full list.
        /// </summary>
        private void EditGroup()
        {
            switch (_type)
            {
                case BranchType.DiscountGroup:
                    EditDiscountGroup();
                    break;
                case BranchType.SubGroup:
                    EditSubGroup();
                    break;
                default:
                    throw new Exception("Nie rozpoznano gałęzi");
            }

            CloseButton = "Zamknij";
            ReloadMainTreeData();
        }

        /// <summary>
        /// Opens one add window for the current branch and reloads afterwards; no rows need to be
        /// checked.
        /// </summary>
        private void AddNewGroup()
        {
            switch (_type)
            {
                case BranchType.DiscountGroup:
                    AddNewDiscountGroup();
                    break;
                case BranchType.SubGroup:
                    AddNewSubGroup();
                    break;
                default:
                    throw new Exception("Nie rozpoznano gałęzi");
            }

            CloseButton = "Zamknij";
            ReloadMainTreeData();
        }

        private void CloseGroup()
        {
            CloseAction();
        }

        private void RemoveSubGroup()
        {
            // Only checked rows are removed, by ID, with one service call each.
            var subgroups = UniversalGroup.Where(w => w.IsChecked).Select(s => s.ID).ToList();

            foreach (int i in subgroups)
            {
                _removeService.RemoveSubgroup(i);
            }
        }

        private void RemoveDiscountGroup()
        {
            var groups = UniversalGroup.Where(w => w.IsChecked).Select(s => s.ID).ToList();

            foreach (var i in groups)
            {
                _removeService.RemoveDiscountGroup(i);
                // The dictionary service gets the DiscountGroup object from the last load with the
                // same ID. First throws InvalidOperationException if DiscountGroups has no such
                // ID, which ends the loop after that group's RemoveDiscountGroup call.
                _dictionaryDiscoutGroupService.RemoveDiscoutGroupPosition(DiscountGroups.First(f => f.ID == i));
            }
        }

        private void EditSubGroup()
        {
            var groups = UniversalGroup.Where(w => w.IsChecked).Select(s => s.ID).ToList();

            foreach (var i in groups)
            {
                // Each checked subgroup gets its own handler in Editing mode carrying the SubGroup
                // from the last load; First throws if no loaded subgroup has that ID.
                GroupHandler groupHandler = new GroupHandler
                {
                    BranchType = BranchType.SubGroup,
                    Mode = Mode.Editing,
                    WindowManager = _windowManager,
                    Group = SubGroups.First(f => f.ID == i),
                    DictionaryDiscoutGroupService = _dictionaryDiscoutGroupService
                };

                _windowManager.OpenWindowToAddOrEditGroup(groupHandler);
            }
        }

        private void EditDiscountGroup()
        {
            var groups = UniversalGroup.Where(w => w.IsChecked).ToList();

            foreach (var group in groups)
            {
                // For each checked row the handler carries the matching DiscountGroup from the
                // last load, or null when no loaded group has that ID, because FirstOrDefault is
                // used here.
                GroupHandler handler = new GroupHandler
                {
                    BranchType = BranchType.DiscountGroup,
                    Mode = Mode.Editing,
                    WindowManager = _windowManager,
                    Group = DiscountGroups.Where(w => w.ID == group.ID).FirstOrDefault(),
                    DictionaryDiscoutGroupService = _dictionaryDiscoutGroupService,
                };

                _windowManager.OpenWindowToAddOrEditGroup(handler);
            }
        }

        /// <summary>
        /// Unlike editing, the handler in Adding mode has no Group set; only branch type, mode and
        /// services are passed.
        /// </summary>
        private void AddNewSubGroup()
        {
            GroupHandler handler = new GroupHandler
            {
                BranchType = BranchType.SubGroup,
                Mode = Mode.Adding,
                WindowManager = _windowManager,
                DictionaryDiscoutGroupService = _dictionaryDiscoutGroupService
            };

            _windowManager.OpenWindowToAddOrEditGroup(handler);
        }

        /// <summary>
        /// Same as AddNewSubGroup, but for the discount group branch.
        /// </summary>
        private void AddNewDiscountGroup()
        {
            var handler = new GroupHandler
            {
                BranchType = BranchType.DiscountGroup,
                Mode = Mode.Adding,
                WindowManager = _windowManager,
                DictionaryDiscoutGroupService = _dictionaryDiscoutGroupService,
            };

            _windowManager.OpenWindowToAddOrEditGroup(handler);
        }

        /// <summary>
        /// Filtering always narrows the current UniversalGroup, so a filter that does not extend
        /// OldValue first reloads the full list and then filters again. For example, going from
        /// "abc" to "ab" reloads everything and then keeps names containing "AB".
        /// </summary>
        private void SearchValue(string searchFilter)
        {
            // OldValue is the filter the current list was narrowed by.
            if (!searchFilter.StartsWith(OldValue, StringComparison.Ordinal))
                ReloadMainTreeData();
            OldValue = searchFilter;

            // An empty filter resets OldValue and shows the full list, reloaded above unless the
            // filter was empty already.
            if (string.IsNullOrEmpty(searchFilter))
            {
                OldValue = string.Empty;
                return;
            }

            // Upper-casing both sides makes the match case-insensitive under the current culture.
            // For example, the filter "ab" keeps a row named "Cables", because "CABLES" contains
            // "AB".
            UniversalGroup = new ObservableCollection<UniversalGroup>(UniversalGroup
                .Where(w => w.Name
                    .ToUpper()
                    .Contains(searchFilter.ToUpper())));
        }

        /// <summary>
        /// Rebuilds UniversalGroup for the branch, ordered by Name; any other branch type leaves it
        /// unchanged rather than throwing as the commands do.
        /// </summary>
        private void LoadData()
        {
            switch (_type)
            {
                case BranchType.DiscountGroup:
                    LoadRawDiscountGroup();
                    UniversalGroup =
                        new ObservableCollection<UniversalGroup>(
                            Converters.ConvertToUniversalGroup(DiscountGroups.ToArray()).OrderBy(d => d.Name));
                    break;
                case BranchType.SubGroup:
                    LoadSubGroup();
                    break;
            }
        }

        /// <summary>
        /// Links each listed subgroup's row in UniversalGroup to the discount group whose ID equals
        /// its SubGroupParent, and prefixes that group's Name as a parent label. Subgroups with no
        /// row in UniversalGroup are skipped, and the row's DiscountGroup is set to null when no
        /// discount group matches.
        /// </summary>
        private void AddParent(List<SubGroup> subGroups)
        {
            foreach (SubGroup subGroup in subGroups)
            {
                var groups = DiscountGroups.Where(f => f.ID == subGroup.SubGroupParent).ToArray();
                var universalSubGroup =
                    UniversalGroup.Where(w => w.ID == subGroup.ID).FirstOrDefault();

                if (universalSubGroup != null)
                {
                    universalSubGroup.DiscountGroup = groups.FirstOrDefault();

                    // The prefix is added once per object, because several subgroups can share the
                    // same DiscountGroup instance from DiscountGroups. For two subgroups under a
                    // group named "Tools", the first turns the name into "   Rodzic:  Tools", and
                    // the second sees the prefix and prepends an empty string.
                    if (universalSubGroup.DiscountGroup != null)
                        universalSubGroup.DiscountGroup.Name = (universalSubGroup.DiscountGroup.Name.StartsWith("   Rodzic:  ")
                                                                   ? ""
                                                                   : "   Rodzic:  ") +
                                                               universalSubGroup.DiscountGroup.Name;
                }
            }
        }

        /// <summary>
        /// Single refresh point for commands and searches; it repeats the initial load.
        /// </summary>
        private void ReloadMainTreeData()
        {
            LoadData();
        }

        /// <summary>
        /// Discount groups are loaded before subgroups because AddParent looks up parents in
        /// DiscountGroups. AddParent runs after UniversalGroup is built because it edits those
        /// rows.
        /// </summary>
        private void LoadSubGroup()
        {
            LoadRawDiscountGroup();
            LoadRawSubGroup();
            UniversalGroup =
                new ObservableCollection<UniversalGroup>(
                    Converters.ConvertToUniversalGroup(SubGroups.ToArray()).OrderBy(d => d.Name));
            AddParent(SubGroups);
        }

        /// <summary>
        /// Keeps only non-null positions whose SubGroupParent is 0; all others never reach
        /// SubGroups or the list.
        /// </summary>
        private void LoadRawSubGroup()
        {
            SubGroups = new List<SubGroup>();

            var allPos = _sgService.GetAllPositions();
            allPos = allPos.Where(w => w != null && w.SubGroupParent == 0).ToArray();

            SubGroups.AddRange(allPos);
        }

        private void LoadRawDiscountGroup()
        {
            // The setter notifies when the new empty list is assigned, before AddRange fills it;
            // the later additions raise no notification, since List does not report changes.
            DiscountGroups = new List<DiscountGroup>();
            DiscountGroups.AddRange(_dgService.GetAllPositions());
        }
    }
}
