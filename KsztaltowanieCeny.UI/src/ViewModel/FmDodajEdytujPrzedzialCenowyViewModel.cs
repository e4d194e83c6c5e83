/*
 * Drives the dialog that adds or edits one price interval. It holds the typed bounds, default
 * value and profit margin as strings bound to inputs. The constructor takes the interval, its
 * stored siblings, the mode and the branch type from a PriceIntervalsHandler, then prefills the
 * fields. Setting DefaultValue or ProfitMargin recomputes the other through OnPropertyRaised,
 * which writes the other's field directly. Each validation query rebuilds Errors in CollectErrors,
 * and NoErrors gates the save command. On save the fields are converted to decimals and stored
 * through the logic service, then the dialog closes through CloseAction, which the owner must set
 * before either command runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;
using System.Linq;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmDodajEdytujPrzedzialCenowyViewModel : ViewModelBase, IDataErrorInfo, INotifyPropertyChanged
    {
        private string _title;

        public string Title
        {
            get { return _title; }
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        private string _priceFrom;

        /// <summary>
        /// Text of the lower bound. It is parsed only in ErrorWithPrice and on save, so any string
        /// is accepted here.
        /// </summary>
        public string PriceFrom
        {
            get { return _priceFrom; }
            set
            {
                if (string.Equals(_priceFrom, value, StringComparison.Ordinal)) return;
                _priceFrom = value;
                RaisePropertyChanged("Item");
                RaisePropertyChanged("PriceFrom");

            }
        }

        private string _priceTo;

        public string PriceTo
        {
            get { return _priceTo; }
            set
            {
                if (string.Equals(_priceTo, value, StringComparison.Ordinal)) return;
                _priceTo = value;
                RaisePropertyChanged("Item");
                RaisePropertyChanged("PriceTo");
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
                // Recomputes _profitMargin from the new value and notifies DefaultValue again. The
                // call after it only notifies ProfitMargin, because false skips recomputation.
                // Example: 25 gives a margin of 20.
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
                // The roles swap here: _defaultValue is recomputed as the markup for this margin,
                // and DefaultValue is then only notified. Example: a margin of 20 gives 25.
                OnPropertyRaised("ProfitMargin", true);
                OnPropertyRaised("DefaultValue", false);

            }
        }

        /// <summary>
        /// Rebuilt from scratch on every indexer read. It is keyed by property name, plus "Cena"
        /// when the range clashes with a stored one.
        /// </summary>
        public Dictionary<string, string> Errors { get; } = new Dictionary<string, string>();
        public bool HasError => Errors.Any();
        public bool NoErrors => !HasError;

        public string Error => string.Empty;

        /// <summary>
        /// Read for each bound property through IDataErrorInfo. Each read reruns CollectErrors over
        /// all fields, so the answer reflects the current values. A name with no entry gives an
        /// empty string.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                CollectErrors();
                return !Errors.ContainsKey(propertyName) ? string.Empty : Errors[propertyName];
            }
        }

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

        private Mode _mode;

        public Mode Mode
        {
            get { return _mode; }
            set
            {
                if (_mode == value) return;
                _mode = value;
                RaisePropertyChanged("Mode");
            }
        }

        private BranchType _branchType;

        public BranchType BranchType
        {
            get { return _branchType; }
            set
            {
                if (_branchType == value) return;
                _branchType = value;
                RaisePropertyChanged("BranchType");
            }
        }

        private RelayCommand _addOrEditPriceIntervalsCommand;

        public RelayCommand AddOrEditPriceIntervalsCommand
        {
            get { return _addOrEditPriceIntervalsCommand; }
            set
            {
                if (Equals(_addOrEditPriceIntervalsCommand, value)) return;
                _addOrEditPriceIntervalsCommand = value;
                RaisePropertyChanged("Item");
                RaisePropertyChanged("AddOrEditPriceIntervalsCommand");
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

        private PriceIntervals _priceIntervals;

        /// <summary>
        /// Stored intervals that ErrorWithPrice compares against. An entry with the edited
        /// interval's ID is skipped there.
        /// </summary>
        private IEnumerable<PriceIntervals> AllPriceIntervals;
        private IBranch<PriceIntervals> _service;
        private readonly IOnScreenCommunication _communication;
        private readonly IDictionaryDiscoutGroupManager _dictionaryDiscoutGroupService;

        /// <summary>
        /// Mode must be assigned before InitializeVariablesName, which switches on it.
        /// </summary>
        public FmDodajEdytujPrzedzialCenowyViewModel(PriceIntervalsHandler pi)
        {

            _service = new PriceIntervalsLogicService();
            _communication = pi.OnScreenCommunication;
            // CanExecute reads NoErrors, which is refreshed when CollectErrors calls
            // RaiseCanExecuteChanged.
            AddOrEditPriceIntervalsCommand = new RelayCommand(AddOrEditPriceInterval, () => NoErrors);
            AbortCommand = new RelayCommand(Abort);
            _priceIntervals = pi.PriceInterval;
            BranchType = pi.BranchType;
            Mode = pi.Mode;
            AllPriceIntervals = pi.AllPriceInterval;
            _dictionaryDiscoutGroupService = new DictionaryDiscoutGroupManager();
            InitializeVariablesName(pi);
        }
        /// <summary>
        /// Mode values other than Adding and Editing store nothing, but the dialog still closes.
        /// </summary>
        private void AddOrEditPriceInterval()
        {
            switch (Mode)
            {
                case Mode.Adding:
                    AddNewPriceInterval();
                    break;
                case Mode.Editing:
                    EditPriceInterval();
                    break;
            }

            // CloseAction is set by the owner. Invoking it while null throws
            // NullReferenceException.
            CloseAction.Invoke();
        }

        private void Abort()
        {
            CloseAction.Invoke();
        }

        /// <summary>
        /// Builds a fresh object from the text fields and carries over the ID and the three parent
        /// IDs from the loaded interval, so the edit keeps its identity and place in the tree.
        /// Convert.ToDecimal throws on unparsable text, and the command is enabled only while
        /// CollectErrors finds no errors.
        /// </summary>
        private void EditPriceInterval()
        {
            var priceInterval = new PriceIntervals
            {
                PriceFrom = Convert.ToDecimal(PriceFrom),
                PriceTO = Convert.ToDecimal(PriceTo),
                DefaultValue = Convert.ToDecimal(DefaultValue),
                DiscoutGroup = _priceIntervals.DiscoutGroup,
                SubGroup = _priceIntervals.SubGroup,
                Rotation = _priceIntervals.Rotation,
                ID = _priceIntervals.ID
            };
            _service.EditPosition(priceInterval);
            _communication.ConfirmOperation();
        }

        /// <summary>
        /// When adding, _priceIntervals only carries a Parent, which is the tree node the new
        /// interval goes under. BranchType says how deep that node sits.
        /// </summary>
        private void AddNewPriceInterval()
        {
            var node = new PriceIntervals()
            {
                PriceFrom = Convert.ToDecimal(PriceFrom),
                PriceTO = Convert.ToDecimal(PriceTo),
                DefaultValue = Convert.ToDecimal(DefaultValue),
                LastModified = DateTime.Now
            };
            // DiscountGroup: the parent is the group itself. SubGroup: the parent is the subgroup
            // and its parent is the discount group, so both IDs are set. Rotation: resolved by
            // SetRotationParent.
            switch (BranchType)
            {
                case BranchType.Rotation:
                    SetRotationParent(node);
                    break;
                case BranchType.DiscountGroup:
                    node.DiscoutGroup = _priceIntervals.Parent.ID;
                    break;
                case BranchType.SubGroup:
                    node.SubGroup = _priceIntervals.Parent.ID;
                    node.DiscoutGroup = _priceIntervals.Parent.Parent.ID;
                    break;
            }
            // The node is attached to the same parent before saving. It is then registered in the
            // discount-group dictionary with a helper object built from it, which uses the IDs set
            // above.
            node.Parent = _priceIntervals.Parent;
            _service.CreateNew(node);
            _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(node, LocalConverter.GenerateHelperObjectForPriceIntervals(node));
            _communication.ConfirmOperation();
        }

        /// <summary>
        /// The parent here is a rotation, and the rotation's own parent decides which IDs apply.
        /// Under a discount group, the rotation and group IDs are set. Under a subgroup, the
        /// subgroup ID and that subgroup's discount group ID are set as well. Types are compared
        /// exactly, so any other parent type leaves all three unset.
        /// </summary>
        private void SetRotationParent(PriceIntervals priceIntervals)
        {
            if (priceIntervals == null && _priceIntervals == null)
                return;
            if (_priceIntervals.Parent.Parent.GetType() == typeof(DiscountGroup))
            {
                priceIntervals.DiscoutGroup = _priceIntervals.Parent.Parent.ID;
                priceIntervals.Rotation = _priceIntervals.Parent.ID;
                return;
            }
            if (_priceIntervals.Parent.Parent.GetType() == typeof(SubGroup))
            {
                priceIntervals.SubGroup = _priceIntervals.Parent.Parent.ID;
                priceIntervals.DiscoutGroup = _priceIntervals.Parent.Parent.Parent.ID;
                priceIntervals.Rotation = _priceIntervals.Parent.ID;
            }

        }
        private void InitializeVariablesName(PriceIntervalsHandler priceInterval)
        {
            switch (Mode)
            {
                case Mode.Adding:
                    // In adding mode the lower bound starts at the highest stored upper bound, so
                    // the new range follows on from the last one, and ranges may touch. Example:
                    // with 0–50 and 50–120 stored, PriceFrom starts as "120". With no intervals it
                    // starts empty.
                    bool hasInterals = priceInterval.AllPriceInterval.Any();
                    Title = "Nowy przedział cenowy";
                    PriceFrom = hasInterals ? priceInterval.AllPriceInterval.Max(m => m.PriceTO).ToString() : "";
                    break;
                case Mode.Editing:
                    Title = "Edytuj przedział cenowy";
                    // Editing prefills all four fields from the loaded interval.
                    PriceFrom = Convert.ToString(priceInterval.PriceInterval.PriceFrom);
                    PriceTo = Convert.ToString(priceInterval.PriceInterval.PriceTO);
                    DefaultValue = Convert.ToString(priceInterval.PriceInterval.DefaultValue);
                    // The DefaultValue setter above has already filled the margin with this value.
                    ProfitMargin = CalculateProfitMargin();
                    break;
            }
        }


        /// <summary>
        /// Turns the markup in _defaultValue into a margin on the selling price: dv / (dv + 100) ×
        /// 100, rounded to two places. So 25 gives 20 and 50 gives 33.33. Empty or unparsable text
        /// gives an empty string, and TryParse also covers null.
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
        /// Inverse of CalculateProfitMargin: pm / (100 − pm) × 100, rounded to two places. A margin
        /// of 20 gives 25, and 33.33 gives 49.99, so a round trip can drift by the rounding.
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
        /// Returns true when the range is acceptable. The edited range is skipped by ID, and
        /// unparsable bounds count as 0. Ranges may touch at an endpoint: with 0–50 and 50–120
        /// stored, 120–200 passes, while 100–200 (start inside 50–120), 30–40 (end inside 0–50)
        /// and 0–60 (holding 0–50) fail.
        /// </summary>
        private bool ErrorWithPrice(string priceFrom, string priceTo, int editedPriceIntervalsId)
        {
            decimal.TryParse(priceFrom, out decimal cenaOd);
            decimal.TryParse(priceTo, out decimal cenaDo);
            foreach (var pi in AllPriceIntervals)
            {
                if (pi.ID != editedPriceIntervalsId)
                {
                    // This check sits inside the loop, so it runs only when at least one other
                    // stored interval exists.
                    if (cenaOd >= cenaDo)
                        return false;
                    // Needs the new end to reach pi's end. A range lying wholly inside pi, such as
                    // 60–100 against 50–120, fails this test and is caught by the next one (100 >
                    // 50 and 100 < 120).
                    if (pi.PriceFrom < cenaOd && pi.PriceTO > cenaOd && pi.PriceTO <= cenaDo)
                        return false;
                    if (cenaDo > pi.PriceFrom && cenaDo < pi.PriceTO)
                        return false;
                    if (cenaOd <= pi.PriceFrom && cenaDo >= pi.PriceTO)
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Declared here, this event is the one ViewModelBase raises, so RaisePropertyChanged
        /// and OnPropertyRaised notify through the same event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add => base.PropertyChanged += value;
            remove => base.PropertyChanged -= value;
        }

        /// <summary>
        /// property true means propertyname was just edited and the other value is recomputed;
        /// false only notifies.
        /// </summary>
        private void OnPropertyRaised(string propertyname, bool property)
        {
            if (propertyname == "DefaultValue" && property != false)
            {
                    // Writes the field, not the property, so the ProfitMargin setter and its own
                    // recomputation of DefaultValue do not run in turn.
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
        /// Errors is cleared first so fixed inputs lose their entries, and RaiseCanExecuteChanged
        /// runs last so the save command sees the rebuilt set. The range check passes the edited
        /// interval's ID so its stored copy does not count as a clash.
        /// </summary>
        private void CollectErrors()
        {
            Errors.Clear();
            // InputValidation receives the raw strings and the MaxPriceMarkup limit. Its keys are
            // copied over as they come.
            var inputErrors = InputValidation.GetErrorDictionaryForPriceIntervals(_priceFrom, _priceTo, _defaultValue, InputValidation.MaxPriceMarkup);
            foreach (var error in inputErrors)
            {
                this.Errors.Add(error.Key, error.Value);
            }
            if (!ErrorWithPrice(PriceFrom, PriceTo, _priceIntervals.ID))
            {
                this.Errors.Add("Cena", "Zly przedział");
            }
            AddOrEditPriceIntervalsCommand.RaiseCanExecuteChanged();
        }
    }
}
