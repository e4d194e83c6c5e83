/*
 * Backs a dialog that adds or edits either a discount group or a discount subgroup, chosen by the
 * branch type and mode passed in a GroupHandler. The constructor loads existing parent subgroups,
 * fills the fields from the passed group, then picks the logic service. The add/edit command
 * dispatches on mode and branch, saves through that service, confirms on screen and closes via
 * CloseAction. DefaultValue (a markup) and ProfitMargin are two views of one number, so setting
 * either recomputes the other's backing field. Validation runs through the IDataErrorInfo indexer,
 * which rebuilds Errors and refreshes whether the save command can run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmDodajEdytujGrupyViewModel : ViewModelBase, IDataErrorInfo, INotifyPropertyChanged
        {
            /// <summary>
            /// HasError reflects the Errors built by the most recent indexer read; nothing else
            /// fills that dictionary.
            /// </summary>
            public bool HasError => Errors.Any();

            public bool NoErrors => !HasError;

            private string _name;

            public string Name
            {
                get => _name;
                set
                {
                    if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                    _name = value;
                    // "Item" is the indexer's property name; raising it tells bound views to
                    // re-read the error texts after the name changes.
                    RaisePropertyChanged(@"Item");
                    RaisePropertyChanged(() => Name);
                }
            }

            private string _title;

            public string Title
            {
                get => _title;
                set
                {
                    if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                    _title = value;
                    RaisePropertyChanged(() => Title);
                }
            }

            private DiscountGroup _discountGroup;

            /// <summary>
            /// Holds the passed group when it is a DiscountGroup: the group being edited, or the
            /// parent under which a new subgroup is added.
            /// </summary>
            private DiscountGroup DiscountGroup
            {
                get => _discountGroup;
                set
                {
                    if (Equals(_discountGroup, value)) return;
                    _discountGroup = value;
                    RaisePropertyChanged(() => DiscountGroup);
                }
            }

            private SubGroup _subGroup;

            /// <summary>
            /// Holds the passed group when it is a SubGroup, which is the case when a subgroup is
            /// edited; it supplies the ID and parent for the save.
            /// </summary>
            private SubGroup SubGroup
            {
                get => _subGroup;
                set
                {
                    if (Equals(_subGroup, value)) return;
                    _subGroup = value;
                    RaisePropertyChanged(() => SubGroup);
                }
            }

            private Action _closeAction;

            /// <summary>
            /// Set by the view; it must be assigned before Abort or a successful save, because both
            /// invoke it directly and a null delegate would throw.
            /// </summary>
            public Action CloseAction
            {
                get => _closeAction;
                set
                {
                    if (Equals(_closeAction, value)) return;
                    _closeAction = value;
                    RaisePropertyChanged(() => CloseAction);
                }
            }
            
            /// <summary>
            /// Snapshot of parent positions taken once in the constructor; duplicate checks compare
            /// against it, so positions saved after the window opened are not in it.
            /// </summary>
            private SubGroup[] _parentSubGroup;

            private RelayCommand<object> _addOrEditGroupCommand;
            private RelayCommand _abortCommand;

            public RelayCommand<object> AddOrEditGroupCommand
            {
                get => _addOrEditGroupCommand;
                set
                {
                    if (Equals(_addOrEditGroupCommand, value)) return;
                    _addOrEditGroupCommand = value;
                    RaisePropertyChanged(@"Item");
                    RaisePropertyChanged(() => AddOrEditGroupCommand);
                }
            }

            public RelayCommand AbortCommand
            {
                get => _abortCommand;
                set
                {
                    if (Equals(_abortCommand, value)) return;
                    _abortCommand = value;
                    RaisePropertyChanged(() => AbortCommand);
                }
            }

            private Mode _mode;

            public Mode SelectedMode
            {
                get => _mode;
                set
                {
                    if (this._mode == value)
                    {
                        return;
                    }
                    this._mode = value;
                    RaisePropertyChanged(() => SelectedMode);
                }
            }

            private string _defaultValue;

            /// <summary>
            /// A markup percentage kept as the text typed by the user.
            /// </summary>
            public string DefaultValue
            {
                get => _defaultValue;
                set
                {
                    if (string.Equals(_defaultValue, value, StringComparison.Ordinal)) return;
                    _defaultValue = value;
                    RaisePropertyChanged(@"Item");
                    RaisePropertyChanged(() => DefaultValue);
                    // Recomputes _profitMargin on the field rather than through ProfitMargin's
                    // setter, so the two setters never call each other; the second call only
                    // raises ProfitMargin's change so the view shows the new margin.
                    OnPropertyRaised(nameof(DefaultValue), true);
                    OnPropertyRaised(nameof(ProfitMargin), false);
                }
            }

            private string _profitMargin;

            public string ProfitMargin
            {
                get => _profitMargin;
                set
                {
                    if (string.Equals(_profitMargin, value, StringComparison.Ordinal)) return;
                    _profitMargin = value;
                    RaisePropertyChanged(() => ProfitMargin);
                    // Mirror of the DefaultValue setter: writes the recomputed markup into
                    // _defaultValue and announces both properties.
                    OnPropertyRaised(nameof(ProfitMargin), true);
                    OnPropertyRaised(nameof(DefaultValue), false);
                }
            }
            
            public string Error => string.Empty;

            /// <summary>
            /// Every read rebuilds all errors, so the answer matches the current values; a property
            /// with no error gets empty text.
            /// </summary>
            public string this[string propertyName]
            {
                get
                {
                    CollectErrors();
                    return !Errors.ContainsKey(propertyName) ? string.Empty : Errors[propertyName];
                }
            }

            public Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();
            private readonly IOnScreenCommunication _communication;
            private IBranch<DiscountGroup> _discountService;
            private IBranch<SubGroup> _subGroupService;

            private readonly BranchType _branchType;
            private readonly IWindowManager _windowManager;
            private readonly IDictionaryDiscoutGroupManager _dictionaryDiscoutGroupService;

            /// <summary>
            /// Order matters: mode and branch type are set before InitializeNames, which reads both
            /// to fill fields and the title. The service switch comes last and, for subgroups,
            /// replaces the subgroup service created here.
            /// </summary>
            public FmDodajEdytujGrupyViewModel(GroupHandler gh)
            {

                _windowManager = gh.WindowManager;
                _branchType = gh.BranchType;
                SelectedMode = gh.Mode;

                _communication = new OnScreenCommunication(_windowManager);

                _subGroupService = new SubGroupLogicService();

                _dictionaryDiscoutGroupService = new DictionaryDiscoutGroupManager();
            


                // The command can run only while NoErrors holds; its parameter is ignored.
                AddOrEditGroupCommand = new RelayCommand<object>((o) => OnAddOrEditGroupCommand(o), o=> NoErrors);
                AbortCommand = new RelayCommand(() => CloseWindow());

                GetAllParentSubGroup();

                InitializeNames(gh.Group);


                InitializeService();
               
            }
        


        private void CloseWindow()
            {
                CloseAction();
            }

            private void GetAllParentSubGroup()
            {
                _parentSubGroup = _subGroupService.GetParentPosition();
            }
            /// <summary>
            /// _discountService is created only for the DiscountGroup branch; the discount add and
            /// edit paths, its only users, run only on that branch.
            /// </summary>
            private void InitializeService()
            {
                switch (_branchType)
                {

                    case BranchType.DiscountGroup:
                        _discountService = new DiscountGroupLogicService();
                        break;

                    case BranchType.SubGroup:

                        _subGroupService = new SubGroupLogicService();
                        break;
                }
            }


            /// <summary>
            /// A mode other than Adding or Editing does nothing.
            /// </summary>
            private void OnAddOrEditGroupCommand(object ob)
            {
                switch (SelectedMode)
                {
                    case Mode.Adding:
                        AddPosition();
                        break;
                    case Mode.Editing:
                        EditPosition();
                        break;
                }
            }

            private void AddPosition()
            {
                // An empty name or a null value leaves the window open with no message.
                if (string.IsNullOrEmpty(Name) || DefaultValue == null)
                {
                    return;
                }
                
                switch (_branchType)
                {
                    case BranchType.DiscountGroup:
                        AddNewDiscountGroup();
                        break;
                    case BranchType.SubGroup:
                        // A rejected duplicate subgroup returns before the confirmation and close,
                        // so the user can correct the input.
                        if (!AddNewSubGroup()) return;
                        break;
                }

                _communication.ConfirmCreateOperation();
                CloseAction();
            }

            private bool AddNewSubGroup()
            {
                // A subgroup counts as a duplicate when an existing parent position has the same
                // name (ordinal, case-sensitive) and the same value; it is not saved, and the
                // window stays open.
                if (_parentSubGroup.Where(w => w.Name == Name && w.DefaultValue == Convert.ToDecimal(DefaultValue)).Any())
                {
                    _communication.ShowError("Nie można dodać takiej rotacji");
                    return false;
                }

                var group = new SubGroup()
                {
                    Name = Name,
                    DefaultValue = Convert.ToDecimal(DefaultValue)
                };

                // When adding from a discount group, that group's ID becomes the new subgroup's
                // parent; otherwise no parent is set here.
                if(DiscountGroup != null)
                {
                    group.SubGroupParent = DiscountGroup.ID;
                }

                _subGroupService.CreateNew(group);
                return true;
            }

            private void AddNewDiscountGroup()
            {
                var group = new DiscountGroup()
                {
                    Name = Name,
                    DefaultValue = Convert.ToDecimal(DefaultValue),
                };

                _discountService.CreateNew(group);
                // After saving, the group is also registered in the discount-group dictionary
                // under its name.
                _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(group, Name);
            }


            /// <summary>
            /// Same guard as AddPosition; after a successful save it confirms and closes through
            /// CloseWindow.
            /// </summary>
            private void EditPosition()
            {
                if (string.IsNullOrEmpty(Name) || DefaultValue == null)
                {
                    return;
                }
                switch (_branchType)
                {
                    case BranchType.DiscountGroup:
                        EditDiscoutGroup();
                        break;
                    case BranchType.SubGroup:
                        if (!EditSubGroup()) return;
                        break;
                }

                _communication.ConfirmEditOperation();
                CloseWindow();

            }

            /// <summary>
            /// Needs DiscountGroup to be set, since its ID identifies the record; the typed name
            /// goes into both GroupName and Name. No duplicate check is made for discount groups.
            /// </summary>
            private void EditDiscoutGroup()
            {
                var group = new DiscountGroup()
                {
                    GroupName = Name,
                    Name = Name,
                    DefaultValue = Convert.ToDecimal(DefaultValue),
                    ID = DiscountGroup.ID
                };

                _discountService.EditPosition(group);

            }

            private bool EditSubGroup()
            {
                // Same duplicate rule as adding: a name and value match against the parent
                // snapshot rejects the edit with an error and keeps the window open.
                if (_parentSubGroup.Where(w => w.Name == Name && w.DefaultValue == Convert.ToDecimal(DefaultValue)).Any())
                {
                    _communication.ShowError("Edycja nie powiodła się.");
                    return false;
                }


                // ID and parent come from the subgroup being edited, so only the name and value
                // change.
                var group = new SubGroup()
                {
                    Name = Name,
                    DefaultValue = Convert.ToDecimal(DefaultValue),
                    ID = SubGroup.ID,
                    SubGroupParent = SubGroup.SubGroupParent
                };
                _subGroupService.EditPosition(group);
                return true;
            }

            private void InitializeNames(object group)
            {
                switch (_branchType)
                {
                    case BranchType.DiscountGroup:
                        InitializeNamesForDiscoutGroups(group);
                        break;
                    case BranchType.SubGroup:

                        InitializeNamesForSubGroups(group);
                        break;
                }
            }

            private void InitializeNamesForSubGroups(object group)
            {

            // The passed object is either a DiscountGroup (adding under it) or a SubGroup
            // (editing), so for those two uses exactly one of these ends up non-null.
            DiscountGroup = group as DiscountGroup;
            SubGroup = group as SubGroup;

                // When adding, SubGroup is null, so Name and DefaultValue are set to null. The
                // DefaultValue setter then returns early because the value is still null, and no
                // margin is computed.
                Name = SubGroup?.Name;
                DefaultValue = SubGroup?.DefaultValue.ToString();

                if (SelectedMode == Mode.Adding)
                {
                    Title = "Dodaj nową podgrupę rabatową";
                    if (DiscountGroup != null)
                        Title += @" dla " + DiscountGroup.Name;
                }
                else if (SelectedMode == Mode.Editing)
                {
                    // Editing requires that a SubGroup was passed; its name goes into the title.
                    Title = "Edytuj podgrupę rabatową " + SubGroup.Name;
                    // The DefaultValue setter above has already filled the margin with this value.
                    ProfitMargin = CalculateProfitMargin();
                }
            }

            private void InitializeNamesForDiscoutGroups(object group)
            {
                DiscountGroup = group as DiscountGroup;
                Name = DiscountGroup?.Name;
                DefaultValue = DiscountGroup?.DefaultValue.ToString();
                if (SelectedMode == Mode.Adding)
                {
                    Title = "Dodaj nową grupę rabatową";
                }
                else if (SelectedMode == Mode.Editing)
                {
                    Title = "Edytuj grupę rabatową " + Name;
                    ProfitMargin = CalculateProfitMargin();


                }

            DiscountGroup = group as DiscountGroup;

        }
            
            /// <summary>
            /// The base class's event, so a view listening here also hears RaisePropertyChanged.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add => base.PropertyChanged += value;
                remove => base.PropertyChanged -= value;
            }
            /// <summary>
            /// The flag says whether the named property is the one that changed: true recomputes
            /// the other backing field from it, false only raises the change notification.
            /// </summary>
            private void OnPropertyRaised(string propertyname, bool property)
            {
                if (propertyname == "DefaultValue" && property)
                    _profitMargin = CalculateProfitMargin();
                else if (propertyname == "ProfitMargin" && property)
                    _defaultValue = CalculateMarkUp();

                RaisePropertyChanged(propertyname);
            }

            /// <summary>
            /// Converts markup to margin as markup / (markup + 100) × 100, rounded to two places.
            /// For example, markup "25" gives 25 / 125 × 100 = "20". Text that does not parse as a
            /// double, including null, gives an empty string.
            /// </summary>
            private string CalculateProfitMargin()
            {
                var val = "";
                if (_defaultValue != "" && double.TryParse(_defaultValue, out _))
                {
                    val = Math.Round((Convert.ToDouble(_defaultValue) / (Convert.ToDouble(_defaultValue) + 100)) * 100, 2).ToString();
                }
                return val;
            }


            /// <summary>
            /// Inverse of CalculateProfitMargin: margin / (100 − margin) × 100, rounded to two
            /// places. For example, margin "20" gives 20 / 80 × 100 = "25". Unparsable text gives
            /// an empty string. Parsing and output both use the current culture's number format.
            /// </summary>
            private string CalculateMarkUp()
            {
                var val = "";
                if (_profitMargin != "" && double.TryParse(_profitMargin, out _))
                {
                    val = Math.Round((Convert.ToDouble(_profitMargin) / (100 - Convert.ToDouble(_profitMargin))) * 100, 2).ToString();
                }
                return val;
            }


            /// <summary>
            /// Errors is cleared first so fields that were fixed drop their messages. Value errors
            /// are checked against InputValidation.MaxPriceMarkup, and name errors against Name
            /// alone.
            /// </summary>
            private void CollectErrors()
            {
                Errors.Clear();
                var defaultValueErrors = InputValidation.GetDefaultValueErrorDictionary(DefaultValue, InputValidation.MaxPriceMarkup);
                var names = InputValidation.GetNameErrorDictionary(new string[]{Name});

                foreach (var e in defaultValueErrors) Errors.Add(e.Key, e.Value);
                // Dictionary.Add throws if a name error uses a key the value errors already added,
                // so the two validators must use distinct keys.
                foreach (var e in names) Errors.Add(e.Key, e.Value);

                // Re-evaluates the command's NoErrors predicate so the save button follows the new
                // validation state.
                AddOrEditGroupCommand.RaiseCanExecuteChanged();
            }
        }
}
