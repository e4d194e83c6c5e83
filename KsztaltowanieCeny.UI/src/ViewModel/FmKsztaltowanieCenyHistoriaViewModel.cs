/*
 * Drives a price-change history window. The user sets a date range, and the load command fetches
 * simplified history rows for those dates from the history service; it then builds a list of the
 * distinct change IDs. Change IDs come from two sources: the single SelectedChangeID and every row
 * marked IsSelected. They are merged without duplicates. The revert command asks for confirmation,
 * then sends the IDs first to the history service and then to the price service. The details
 * command opens one details window per ID. All services and the user ID arrive through one
 * HistoryInitialization object passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models.History;
using KsztaltowanieCeny.Logic.Validation;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using SelroTro.Ogolne;

namespace KsztaltowanieCeny.UI.ViewModel
{
    /// <summary>
    /// Every property setter returns early when the value is unchanged, so PropertyChanged fires
    /// only on real changes. Collections are compared by reference, so assigning a new collection
    /// with the same contents still notifies the view.
    /// </summary>
    public class FmKsztaltowanieCenyHistoriaViewModel : ViewModelBase
    {
        private Action _closeAction;
        /// <summary>
        /// The close command invokes this directly, so the owner has to assign it before that
        /// command can run.
        /// </summary>
        public Action CloseAction
        {
            get { return _closeAction; }
            set
            {
                if (Equals(_closeAction, value))
                {
                    return;
                }
                _closeAction = value;
                RaisePropertyChanged();
            }
        }
 
        private ObservableCollection<HistorySimple> _actualHistory;
        /// <summary>
        /// Each accepted load replaces this collection wholesale rather than editing it in place.
        /// It stays null until the first accepted load, which is why readers below fall back to an
        /// empty sequence.
        /// </summary>
        public ObservableCollection<HistorySimple> ActualHistory
        {
            get { return _actualHistory; }
            set
            {
                if (Equals(_actualHistory, value))
                {
                    return;
                }
                _actualHistory = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<string> _changesList;
        public ObservableCollection<string> ChangesList
        {
            get { return _changesList; }
            set
            {
                if (Equals(_changesList, value))
                {
                    return;
                }
                _changesList = value;
                RaisePropertyChanged();
            }
        }

        private string _selectedChangeID;
        /// <summary>
        /// Compared ordinally, so IDs differing only in case count as different. Null or empty
        /// means no ID is picked, and only selected rows then contribute.
        /// </summary>
        public string SelectedChangeID
        {
            get { return _selectedChangeID; }
            set
            {
                if (string.Equals(_selectedChangeID, value, StringComparison.Ordinal))
                {
                    return;
                }
                _selectedChangeID = value; RaisePropertyChanged();
            }
        }

        private DateTime _dateFrom = DateTime.Now;
        /// <summary>
        /// Both dates start at the moment the view model is built. LoadHistory sends only their
        /// date part, so a value of 14:30 is passed as midnight of the same day.
        /// </summary>
        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                if (DateTime.Equals(_dateFrom, value))
                {
                    return;
                }
                _dateFrom = value; RaisePropertyChanged();
            }
        }

        private DateTime _dateTo = DateTime.Now;
        public DateTime DateTo
        {
            get { return _dateTo; }
            set
            {
                if (DateTime.Equals(_dateTo, value))
                {
                    return;
                }
                _dateTo = value; RaisePropertyChanged();
            }
        }

        private int _userID;

        /// <summary>
        /// Set once from the initialization object and then passed unchanged to the revert call and
        /// to every details window.
        /// </summary>
        private int UserID
        {
            get { return _userID; }
            set
            {
                if (_userID == value)
                {
                    return;
                }
                _userID = value;
                RaisePropertyChanged();
            }
        }

        private RelayCommand _closeWindowCommand;
        public RelayCommand CloseWindowCommand
        {
            get { return _closeWindowCommand; }
            set
            {
                if (Equals(_closeWindowCommand, value))
                {
                    return;
                }
                _closeWindowCommand = value;
                RaisePropertyChanged();
            }
        }

        private RelayCommand _reverseSelectedArticlesCommand;
        public RelayCommand ReverseSelectedArticlesCommand
        {
            get { return _reverseSelectedArticlesCommand; }
            set
            {
                if (Equals(_reverseSelectedArticlesCommand, value))
                {
                    return;
                }
                _reverseSelectedArticlesCommand = value;
                RaisePropertyChanged();
            }
        }

        private RelayCommand _loadHistoryCommand;
        public RelayCommand LoadHistoryCommand
        {
            get { return _loadHistoryCommand; }
            set
            {
                if (Equals(_loadHistoryCommand, value))
                {
                    return;
                }
                _loadHistoryCommand = value;
                RaisePropertyChanged();
            }
        }

        private RelayCommand _showHistoryDetailsCommand;
        public RelayCommand ShowHistoryDetailsCommand
        {
            get { return _showHistoryDetailsCommand; }
            set
            {
                if (Equals(_showHistoryDetailsCommand, value))
                {
                    return;
                }
                _showHistoryDetailsCommand = value;
                RaisePropertyChanged();
            }
        }


        private readonly IWindowManager _windowManager;
        private readonly IHistoryService _hisService;
        private readonly IRevertPrice _priceService;
        private readonly FiltersValidation _validation;


        /// <summary>
        /// The initialization object is dereferenced at once, so it must not be null. Its
        /// PriceService is kept only for reverting and is not forwarded to details windows.
        /// </summary>
        public FmKsztaltowanieCenyHistoriaViewModel(HistoryInitialization his)
        {
            _hisService = his.HistoryService;
            UserID = his.UserID;
            _validation = new FiltersValidation();
            _windowManager = his.WindowManager;
            _priceService = his.PriceService;
            CloseWindowCommand = new RelayCommand(() => { OnCloseWindowCommand(); });
            LoadHistoryCommand = new RelayCommand(() => { LoadHistory(); });
            ReverseSelectedArticlesCommand = new RelayCommand(() => { RevertChanges();});
            ShowHistoryDetailsCommand = new RelayCommand(() => { OpenDetailsHistoryWindow();});
        }

        private void OnCloseWindowCommand()
        {
            CloseAction.Invoke();
        }

        private void LoadHistory()
        {
            // The indicator is shown before validation, so it also appears briefly when the range
            // is rejected. It is closed at the end of the method on every path.
            var loadIndicator = new FmProgressMaly(1);
            loadIndicator.Pokaz();
            try
            {
                // The rows are replaced only when DateFrom is past DateTime.MinValue and the
                // validator accepts the range. Otherwise the previous rows stay, and the change
                // list below is still rebuilt from them.
                if (DateFrom > DateTime.MinValue && _validation.IsDateOk(DateFrom, DateTo))
                {
                      ActualHistory = new ObservableCollection<HistorySimple>(_hisService.GetAllPositionsSimpleView(new HistoryFilters()
                      {
                          DateFrom = DateFrom.Date, 
                          DateTo = DateTo.Date
                      }));
                }

                FillChangesIDForUI();
            }
            finally
            {
                loadIndicator.Zamknij();
            }
        }

        private void RevertChanges()
        {
            // An empty result means neither the picked ID nor any selected row supplied an ID, so
            // no confirmation is shown and nothing is reverted.
            var toRevert = GetSelectedChangesIDsForRevert();
            if (!toRevert.Any())
            {
                return;
            }

            RevertPriceChanges(toRevert.Distinct());
        }

        private IEnumerable<string> GetSelectedChangesIDsForRevert()
        {
            var changesIDs = new List<string>();

            // The picked ID goes first, then the selected rows. For example, a picked "A" plus
            // selected rows with IDs A, B and B yields A, B.
            if (!string.IsNullOrEmpty(SelectedChangeID))
            {
                changesIDs.Add(SelectedChangeID);
            }

            // The empty fallback lets this run before any history has been loaded, and then only
            // SelectedChangeID can contribute.
            var selectedChangesIds = (ActualHistory ?? Enumerable.Empty<HistorySimple>()).Where(w => w.IsSelected).Select(s => s.ChangeID);
            if (selectedChangesIds != null && selectedChangesIds.Any())
            {
                changesIDs.AddRange(selectedChangesIds);
            }

            return changesIDs.Distinct();
        }

        private void OpenDetailsHistoryWindow()
        {
            var selectedHistories = (ActualHistory ?? Enumerable.Empty<HistorySimple>()).Where(w => w.IsSelected);
            if (selectedHistories == null && !selectedHistories.Any())
            {
                return;
            }

            // Row IDs come first and the picked ID is appended, then duplicates are removed so
            // only one window opens per ID. For example, selected rows A, A plus a picked B open
            // two windows.
            var changesIdsForUi = selectedHistories.Select(s => s.ChangeID).ToList();
            if (!string.IsNullOrEmpty(SelectedChangeID))
            {
                changesIdsForUi.Add(SelectedChangeID);
            }

            var uniqueIds = changesIdsForUi.Distinct();
            foreach (var uniqueId in uniqueIds)
            {
                // Each window gets its own initialization object carrying this window's history
                // service, window manager and user, plus one ChangeID.
                _windowManager.OpenHistoryDetailsWindow(new HistoryInitialization()
                {
                    ChangeID = uniqueId,
                    HistoryService = _hisService,
                    WindowManager = _windowManager,
                    UserID = UserID
                });
            }
        }


        private void RevertPriceChanges(IEnumerable<string> changesIDs)
        {
            if (changesIDs == null || !changesIDs.Any())
            {
                return;
            }

            // Any answer other than Yes leaves history and prices untouched.
            if (MessageBox.Show("Na pewno chcesz wycofać zmiany?", "Uwaga", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                var waitInd = new FmProgressMaly(0);
                waitInd.Pokaz();
                try
                {
                    // History is reverted before prices. If the history call throws, the price
                    // service is not called and the exception propagates, but the finally block
                    // still closes the indicator. The IDs arrive as a lazy query that is
                    // enumerated again by each call.
                    _hisService.RevertChanges(changesIDs, UserID);
                    _priceService.ReverPriceChange(changesIDs);
                }
                finally
                {
                    waitInd.Zamknij();
                }
            }
        }

        private void FillChangesIDForUI()
        {
            // When no history is loaded, ChangesList keeps its previous contents; an empty history
            // empties it. Each ChangeID appears once, even if several rows share it.
            if (ActualHistory != null)
            {
                ChangesList = new ObservableCollection<string>(ActualHistory.Select(s => s.ChangeID).Distinct());
            }
        }

    }
}
