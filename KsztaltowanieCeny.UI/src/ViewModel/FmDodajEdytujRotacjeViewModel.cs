/*
 * Drives the dialog that adds or edits a rotation: a name and a default value, with the profit
 * margin shown beside the value and kept in step with it. The constructor loads the rotations from
 * GetParentPosition once, and in editing mode it fills the inputs. Every validation query rebuilds
 * Errors, and the save command is enabled only while Errors is empty. Saving rejects a name and
 * value pair that already exists among the loaded rotations. Otherwise it stores the rotation and
 * switches CloseButton to "Zamknij", and the command's finally block closes the dialog on that
 * text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmDodajEdytujRotacjeViewModel : ViewModelBase, IDataErrorInfo, INotifyPropertyChanged
    {
        public Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();

        private string _name;
        /// <summary>
        /// Starts as "Anuluj" and becomes "Zamknij" only after a successful save. That text decides
        /// closing in OnAddOrEditRotationsCommand.
        /// </summary>
        private string _closeButton = "Anuluj";

        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                _name = value;
                RaisePropertyChanged("Item");
                RaisePropertyChanged("Name");
            }
        }

        private Rotation _rotation;
        private KsztaltowanieCeny.Logic.Models.Enums.Mode _mode;

        public string CloseButton
        {
            get { return _closeButton; }
            set
            {
                if (string.Equals(_closeButton, value, StringComparison.Ordinal)) return;
                _closeButton = value;
                RaisePropertyChanged("CloseButton");
            }
        }

        private string _actionName;

        public string ActionName
        {
            get { return _actionName; }
            set
            {
                if (string.Equals(_actionName, value, StringComparison.Ordinal)) return;
                _actionName = value;
                RaisePropertyChanged("ActionName");
            }
        }

        private string _windowName;

        public string WindowName
        {
            get { return _windowName; }
            set
            {
                if (string.Equals(_windowName, value, StringComparison.Ordinal)) return;
                _windowName = value;
                RaisePropertyChanged("WindowName");
            }
        }

        public bool HasError => Errors.Any();
        public bool NoErrors => !HasError;

        private Action _closeAction;

        public Action CloseAction
        {
            get { return _closeAction; }
            set
            {
                if (Equals(_closeAction, value)) return;
                _closeAction = value;
                RaisePropertyChanged("CloseAction");
            }
        }

        public string Error => string.Empty;

        /// <summary>
        /// Each read reruns CollectErrors, so errors for every field are rebuilt before this one is
        /// returned. A name with no entry gives an empty string.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                CollectErrors();
                return !Errors.ContainsKey(propertyName) ? string.Empty : Errors[propertyName];
            }
        }

        private string _defaultValue;

        public string DefaultValue
        {
            get { return _defaultValue; }
            set
            {
                if (string.Equals(_defaultValue, value, StringComparison.Ordinal)) return;
                _defaultValue = value;
                RaisePropertyChanged("Item");
                RaisePropertyChanged("DefaultValue");
                // Recomputes _profitMargin from the new value (25 gives 20), then the next call
                // only notifies ProfitMargin.
                OnPropertyRaised("DefaultValue", true);
                OnPropertyRaised("ProfitMargin", false);
            }
        }

        private string _profitMargin;

        public string ProfitMargin
        {
            get { return _profitMargin; }
            set
            {
                if (string.Equals(_profitMargin, value, StringComparison.Ordinal)) return;
                _profitMargin = value;
                RaisePropertyChanged("ProfitMargin");
                // Recomputes _defaultValue as the markup for this margin (20 gives 25), then the
                // next call only notifies DefaultValue.
                OnPropertyRaised("ProfitMargin", true);
                OnPropertyRaised("DefaultValue", false);

            }
        }
        private RelayCommand<object> _addOrEditRotationsCommand;

        public RelayCommand<object> AddOrEditRotationsCommand
        {
            get { return _addOrEditRotationsCommand; }
            set
            {
                if (Equals(_addOrEditRotationsCommand, value)) return;
                _addOrEditRotationsCommand = value;
                RaisePropertyChanged("Item");
                RaisePropertyChanged("AddOrEditRotationsCommand");
            }
        }

        private RelayCommand _abortCommand;

        public RelayCommand AbortCommand
        {
            get { return _abortCommand; }
            set
            {
                if (Equals(_abortCommand, value)) return;
                _abortCommand = value;
                RaisePropertyChanged("AbortCommand");
            }
        }

        readonly IOnScreenCommunication _communication;
        readonly IUIExceptionHandler _exceptionService;
        private RotationLogicService _rotationLogicService;
        /// <summary>
        /// Rotations from GetParentPosition, loaded once in the constructor and searched for
        /// duplicates on every save.
        /// </summary>
        private Rotation[] _parentRotation;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// _rotationLogicService must exist before GetAllParentRotation runs, and _mode and
        /// _rotation must be set before InitializeData reads them. AddRotation tolerates a null
        /// SingleRotation or a missing Parent.
        /// </summary>
        public FmDodajEdytujRotacjeViewModel(RotationHandler rotation)
        {
            _communication = new OnScreenCommunication(rotation.WindowManager);
            _exceptionService = new UIExceptionHandler();
            // The parameter is ignored. CanExecute follows NoErrors, which CollectErrors
            // refreshes.
            AddOrEditRotationsCommand = new RelayCommand<object>(OnAddOrEditRotationsCommand, obj => NoErrors);
            AbortCommand = new RelayCommand(Close);
            _rotationLogicService = new RotationLogicService();
            _windowManager = rotation.WindowManager;
            _rotation = rotation.SingleRotation;
            _mode = rotation.Mode;
            GetAllParentRotation();
            InitializeData();
        }

        /// <summary>
        /// Exceptions from saving, including Convert.ToDecimal on bad text, are logged under this
        /// method's name and shown as a generic message. CloseButton is then unchanged, so the
        /// dialog stays open.
        /// </summary>
        private void OnAddOrEditRotationsCommand(object obj)
        {
            try
            {
                switch (_mode)
                {
                    case Mode.Adding:
                        AddRotation();
                        break;
                    case Mode.Editing:
                        EditRotation();
                        break;
                }
            }
            catch (Exception e)
            {
                _exceptionService?.SaveExceptionInDB("OnAddOrEditRotationsCommand", "Dodaj_edytuj rotacje", e);
                _communication.ShowError("Wystąpił błąd przy próbie zapisu danych");
            }
            finally
            {
                // Closes the dialog only after a save, which sets CloseButton; a rejected
                // duplicate or an exception leaves the input there to be corrected.
                if (CloseButton == "Zamknij") CloseAction.Invoke();
            }
        }

        private void Close()
        {
            CloseAction.Invoke();
        }

        private void GetAllParentRotation()
        {
            _parentRotation = _rotationLogicService.GetParentPosition();
        }

        private void InitializeData()
        {
            switch (_mode)
            {
                case Mode.Adding:
                    ActionName = "Dodaj rotacje";
                    WindowName = "Dodawanie rotacji";
                    break;
                case Mode.Editing:
                    ActionName = "Edytuj rotacje";
                    WindowName = "Edycja rotacji";
                    SetValuesToUserInputs();
                    break;
            }
        }

        /// <summary>
        /// Fills the inputs from the loaded rotation. DefaultValue goes through its setter so the
        /// margin follows.
        /// </summary>
        private void SetValuesToUserInputs()
        {
            Name = _rotation.Name;
            DefaultValue = _rotation.DefaultValue.ToString();
            // The DefaultValue setter above has already filled it with this value.
            ProfitMargin = CalculateProfitMargin();
        }


        private void EditRotation()
        {
            // Rejects the edit when any loaded rotation already has this exact name and value, and
            // the dialog stays open because CloseButton is unchanged. The name comparison is
            // ordinal and case-sensitive, and DefaultValue is converted again for each element.
            if (
                _parentRotation.Where(w => w.Name == Name && w.DefaultValue == Convert.ToDecimal(DefaultValue))
                    .Any())
            {
                _communication.ShowError("Edycja nie powiodła się.");
                return;
            }
            // Keeps the rotation's ID and GroupID, so only its name and value change.
            var newRotation = new Rotation
            {
                ID = _rotation.ID,
                Name = Name,
                DefaultValue = Convert.ToDecimal(DefaultValue),
                GroupID = _rotation.GroupID
            };
            _rotationLogicService.EditPosition(newRotation);
            CloseButton = "Zamknij";
            _communication.ConfirmEditOperation();
        }

        private void AddRotation()
        {
            var newRotation = new Rotation
            {
                Name = Name,
                DefaultValue = Convert.ToDecimal(DefaultValue)
            };
            // The group comes from the parent of the passed rotation. Without one, GroupID is left
            // unset.
            if (_rotation != null && _rotation.Parent != null)
            {
                newRotation.GroupID = _rotation.Parent.ID;
            }

            // The duplicate check runs after the object is built, so a Convert.ToDecimal failure
            // above reaches the catch before any comparison.
            if (_parentRotation.Where(w => w.Name == Name && w.DefaultValue == Convert.ToDecimal(DefaultValue)).Any())
            {
                _communication.ShowError("Nie można dodać takiej rotacji");
                return;
            }
            // Reached only for a new name and value pair. CloseButton switches so the finally
            // block closes the dialog.
            _rotationLogicService.CreateNew(newRotation);
            CloseButton = "Zamknij";
            _communication.ConfirmCreateOperation();
        }
#pragma warning disable 168, 219
        private void ErrorAddingOrEditing(string name, string defaultValue)
        {
            decimal _defaultValue;
            decimal.TryParse(defaultValue, out _defaultValue);
            var result =
                _parentRotation.Where(w => w.Name == name && w.DefaultValue == _defaultValue)
                    .Any();

        }
#pragma warning restore 168, 219


        /// <summary>
        /// The one on ViewModelBase, so a view listening here also hears RaisePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => base.PropertyChanged += value;
            remove => base.PropertyChanged -= value;
        }

        /// <summary>
        /// true means propertyname was edited and the other value is recomputed; false only
        /// notifies.
        /// </summary>
        private void OnPropertyRaised(string propertyname, bool property)
        {
            if (propertyname == "DefaultValue" && property != false)
            {
                    // Writes the field directly, so the ProfitMargin setter, which would recompute
                    // DefaultValue, does not run.
                    _profitMargin = CalculateProfitMargin();
            }
            else if (propertyname == "ProfitMargin")
            {
                if (property)
                {
                    _defaultValue = CalculateMarkUp();
                }
            }
            RaisePropertyChanged(propertyname);
        }

        /// <summary>
        /// Margin from markup: dv / (dv + 100) × 100, rounded to two places, so 50 gives 33.33.
        /// Empty or unparsable text gives an empty string.
        /// </summary>
        private string CalculateProfitMargin()
        {
            var res = "";
            double pPrice;
            if (_defaultValue != "" && double.TryParse(_defaultValue, out pPrice))
            {
                res = Math.Round(((Convert.ToDouble(_defaultValue) / (Convert.ToDouble(_defaultValue) + 100)) *
                                  100),
                    2).ToString();
            }
            return res;
        }

        /// <summary>
        /// Markup from margin: pm / (100 − pm) × 100, rounded to two places. So 33.33 gives 49.99,
        /// and a round trip can drift by the rounding.
        /// </summary>
        private string CalculateMarkUp()
        {
            var res = "";
            double pPrice;
            if (_profitMargin != "" && double.TryParse(_profitMargin, out pPrice))
            {
                res = Math.Round(((Convert.ToDouble(_profitMargin) / (100 - Convert.ToDouble(_profitMargin))) *
                                  100),
                    2).ToString();

            }
            return res;
        }

        /// <summary>
        /// Cleared first so fixed inputs drop their entries, and RaiseCanExecuteChanged comes last
        /// so the save button tracks the rebuilt set. The default-value and name dictionaries are
        /// merged by key as InputValidation returns them, with the name passed in a one-item array.
        /// </summary>
        private void CollectErrors()
        {
            Errors.Clear();
            var defaultValueErrors = InputValidation.GetDefaultValueErrorDictionary(_defaultValue, InputValidation.MaxPriceMarkup);
            var nameErrors = InputValidation.GetNameErrorDictionary(new[] { _name });
            foreach (var error in defaultValueErrors)
            {
                this.Errors.Add(error.Key, error.Value);
            }
            foreach (var error in nameErrors)
            {
                this.Errors.Add(error.Key, error.Value);
            }
            AddOrEditRotationsCommand.RaiseCanExecuteChanged();
        }
    }
}
