/*
 * Shows the positions of one recorded price change, lets the user narrow them by name and reverts
 * the prices of the selected ones. The constructor takes the history service, user ID and change
 * ID from a HistoryInitialization, builds the commands, then loads the positions into
 * ActualHistory. Each change of SearchFilter calls SearchValue, which either narrows ActualHistory
 * in place or reloads it from the history service before filtering. Reverting asks for
 * confirmation, passes the selected ArticleID to ChangeID pairs to the price service, then passes
 * their article IDs to the history service.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models.History;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.UI.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmSzczegolyHistoriiKsztaltowaniaCenViewModel : ViewModelBase
    {
        #region Private Properties       
        /// <summary>
        /// Set once in the constructor and later passed to the history service together with
        /// ChangeID when changes are reverted.
        /// </summary>
        private int _userID;
        private int UserID
        {
            get => _userID;
            set
            {
                if (_userID == value)
                {
                    return;
                }

                _userID = value;
                RaisePropertyChanged("UserID");
            }
        }

        /// <summary>
        /// Identifies the change whose positions are loaded. A null or empty value leaves
        /// ActualHistory unloaded.
        /// </summary>
        private string _changeID;
        private string ChangeID
        {
            get => _changeID;
            set
            {
                if (string.Equals(_changeID, value, StringComparison.Ordinal))
                {
                    return;
                }

                _changeID = value;
                RaisePropertyChanged("ChangeID");
            }
        }

        private int _overallCount;
        public int OverallCount
        {
            get => _overallCount;
            set
            {
                if (_overallCount == value)
                {
                    return;
                }

                _overallCount = value;
                RaisePropertyChanged("OverallCount");
            }
        }       

        /// <summary>
        /// The last applied filter. SearchValue uses it to decide between narrowing the current
        /// list and reloading it.
        /// </summary>
        private string _oldValue = string.Empty;
        private string OldValue
        {
            get => _oldValue;
            set
            {
                if (string.Equals(_oldValue, value, StringComparison.Ordinal))
                {
                    return;
                }

                _oldValue = value;
                RaisePropertyChanged("OldValue");
            }
        }


        private string _searchFilter;
        public string SearchFilter
        {
            get => _searchFilter;
            // Like the other setters, an equal value returns early, so no notification is raised
            // and no search runs.
            set
            {
                if (string.Equals(_searchFilter, value, StringComparison.Ordinal))
                {
                    return;
                }

                _searchFilter = value;
                RaisePropertyChanged("SearchFilter");
                SearchValue(_searchFilter);
            }
        }
        #endregion Private Properties
        #region Public Properties
        private Action _closeAction;
        /// <summary>
        /// Must be assigned by the owner of the window before CloseWindowCommand runs, because
        /// CloseWindow invokes it directly.
        /// </summary>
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
        /// Replaced with a new collection on every load or filter rather than changed in place. The
        /// setter's notification is what refreshes the bound list.
        /// </summary>
        private ObservableCollection<HistoryBase> _actualHistory;
        public ObservableCollection<HistoryBase> ActualHistory
        {
            get => _actualHistory;
            set
            {
                if (Equals(_actualHistory, value))
                {
                    return;
                }

                _actualHistory = value;
                RaisePropertyChanged("ActualHistory");
            }
        }

        private RelayCommand _closeWindowCommand;
        public RelayCommand CloseWindowCommand
        {
            get => _closeWindowCommand;
            set
            {
                if (Equals(_closeWindowCommand, value))
                {
                    return;
                }
                _closeWindowCommand = value;
                RaisePropertyChanged("CloseWindowCommand");
            }
        }

        private RelayCommand _reverseSelectedArticlesCommand;
        public RelayCommand ReverseSelectedArticlesCommand
        {
            get => _reverseSelectedArticlesCommand;
            set
            {
                if (Equals(_reverseSelectedArticlesCommand, value))
                {
                    return;
                }
                _reverseSelectedArticlesCommand = value;
                RaisePropertyChanged("ReverseSelectedArticlesCommand");
            }
        }
        #endregion Public Properties
        #region Readonly Properties
        private readonly IHistoryService _hisService;

        private readonly IPriceChange _priceService;
        private readonly IRevertPrice _revertPriceService;
        #endregion Readonly Properties

        #region Constructor
        /// <summary>
        /// Both price fields get their own PriceChangeService instance, each seen through a
        /// different interface.
        /// </summary>
        public FmSzczegolyHistoriiKsztaltowaniaCenViewModel(HistoryInitialization his)
        {
            _hisService = his.HistoryService;
            UserID = his.UserID;
            ChangeID = his.ChangeID;

            _priceService = new PriceChangeService();
            _revertPriceService = new PriceChangeService();

            CloseWindowCommand = new RelayCommand(() => CloseWindow());
            ReverseSelectedArticlesCommand = new RelayCommand(() => RevertChanges());

            // Runs last, after ChangeID is set, because LoadData reads it.
            LoadData();
        }
        #endregion Constructor

        private void CloseWindow()
        {
            CloseAction();
        }     

        private void RevertChanges()
        {
            // Materialised with ToList so the selection checked here is the one passed on. Nothing
            // happens when no item is selected.
            var selectedArticlesCollection = ActualHistory.Where(w => w.IsSelected).ToList();
            if (selectedArticlesCollection.Any())
            {
                RevertPriceChanges(selectedArticlesCollection);
            }
        }

        private void LoadData()
        {
            // With no ChangeID the current ActualHistory is kept, which is null if nothing was
            // loaded before.
            if (!string.IsNullOrEmpty(ChangeID))
            {
                ActualHistory = new ObservableCollection<HistoryBase>(_hisService.GetAllPositions(ChangeID));
            }
        }

        private void RevertPriceChanges(List<HistoryBase> historyList)
        {
            // Nothing is reverted unless the user answers Yes.
            if (MessageBox.Show("Na pewno chcesz wycofać zmiany?", "Uwaga", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Builds an ArticleID to ChangeID map from the items selected in ActualHistory,
                // the same items as historyList. The selected ArticleIDs must be distinct, since
                // ToDictionary throws on a repeated key before either service is called.
                _revertPriceService.ReverPriceChange(ActualHistory.Where(w => w.IsSelected == true).Select(kvp => new { kvp.ArticleID, kvp.ChangeID }).ToDictionary(x => x.ArticleID, x => x.ChangeID));
                // Runs only after the price revert call returns, with the article IDs of
                // historyList and the window's own user and change IDs.
                _hisService.RevertChanges(historyList.Select(s => s.ArticleID), UserID, ChangeID);

                MessageBox.Show("Zmiany zostały wycofane.", "Informacja", MessageBoxButton.OK);
            }
        }

        private void SearchValue(string searchFilter)
        {
            // A filter that extends the previous one only narrows the current list, so filtering
            // the already filtered items is enough. Any other must reload the full batch first, or
            // items dropped earlier would stay hidden. For example, going from "ABC" to "AB" or
            // "ABD" reloads, then filters. Reloading builds new items, so selections made before
            // are lost.
            if (!searchFilter.StartsWith(OldValue, StringComparison.Ordinal))
            {
                ReloadMainTreeData();
            }
            // The new filter is stored before the empty check, so the next call compares against
            // it.
            OldValue = searchFilter;

            // Clearing the box from "AB" to "" fails the StartsWith test above, so the full batch
            // has already been reloaded and is shown unfiltered.
            if (string.IsNullOrEmpty(searchFilter))
            {
                OldValue = string.Empty;
                return;
            }
               
            // Comparison is case-insensitive because both sides are upper-cased. For example, the
            // filter "kab" keeps an item whose FullName is "Kabel".
            ActualHistory = new ObservableCollection<HistoryBase>(ActualHistory.Where(w => w.FullName.ToUpper().Contains(searchFilter.ToUpper())));
        }

        /// <summary>
        /// Reloads the positions for the current ChangeID, discarding any earlier filtering.
        /// </summary>
        private void ReloadMainTreeData()
        {
            LoadData();
        }
    }
}
