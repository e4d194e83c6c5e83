/*
 * Holds the state of the price generation window. It turns the incoming PriceDTO list into
 * PriceGeneratorDictionary rows and computes each new retail price from the source price picked in
 * the combo box, then lets the user filter the rows and apply the prices. Every rebuild of the
 * rows also stores a JSON copy of the full list in GlobalProperties.TreeArticles. The search
 * filter always reads back from that copy, so a rebuild has to happen before filtering. Changing
 * SelectedItem rebuilds the rows and resets the filter, and ChangePriceCommand sends the rows
 * currently shown to the price and history services.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmGenerujCenyViewModel : ViewModelBase
    {
        /// <summary>
        /// Id of the user, copied from the PriceGeneratorVM and passed into the history record when
        /// prices are changed.
        /// </summary>
        private int _userID;
        /// <summary>
        /// Set by the view and invoked by CloseWindowCommand to close the window.
        /// </summary>
        private Action _closeAction;

        /// <summary>
        /// Rows bound to the view; after a search this holds only the matching rows, not the full
        /// list.
        /// </summary>
        private ObservableCollection<PriceGeneratorDictionary> _treeArticles;
        /// <summary>
        /// Source rows from the caller; every rebuild reads from here, and a null list yields no
        /// rows.
        /// </summary>
        private System.Collections.Generic.List<PriceDTO> _gridData;
        private ObservableCollection<SalePrice> _salesPriceName;
        /// <summary>
        /// Filter text applied last; the next filter call compares its length with the new text.
        /// </summary>
        private string _oldSearch;
        private string _searchArticleFilterForPrice;
        private RelayCommand _closeWindowCommand;
        private RelayCommand _changePriceCommand;
        private RelayCommand _saveForExternalServiceCommand;

        /// <summary>
        /// Starts as an empty SalePrice rather than null, so the getter returns an object before
        /// the view selects one.
        /// </summary>
        SalePrice _selectedItem = new SalePrice();

        /// <summary>
        /// Services taken from the PriceGeneratorVM in the constructor; they are used only when
        /// prices are changed.
        /// </summary>
        private readonly IPriceChange _priceService;
        private readonly IOnScreenCommunication _communication;
        private readonly IHistoryService _historyService;
        private readonly IUIExceptionHandler _exceptionHandler;

        /// <summary>
        /// Uzytkownik
        /// </summary>
        public int UserID
        {
            get => _userID;
            set
            {
                // Setting the same value returns before RaisePropertyChanged, so bindings are not
                // notified needlessly; the other properties follow the same pattern.
                if (_userID == value)
                {
                    return;
                }
                _userID = value;
                RaisePropertyChanged("UserID");
            }
        }
        /// <summary>
        /// Zamknij formatke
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
        /// Towary z wyliczonymi cenami
        /// </summary>
        public ObservableCollection<PriceGeneratorDictionary> TreeArticles
        {
            get => _treeArticles;
            set
            {
                if (Equals(_treeArticles, value))
                {
                    return;
                }
                _treeArticles = value;
                RaisePropertyChanged("TreeArticles");
            }
        }
        /// <summary>
        /// Dane wejściowe towarów
        /// </summary>
        public System.Collections.Generic.List<PriceDTO> GridData
        {
            get => _gridData;
            set
            {
                if (Equals(_gridData, value))
                {
                    return;
                }
                _gridData = value;
                RaisePropertyChanged("GridData");
            }
        }
        /// <summary>
        /// Opcje wyboru cen z dołu
        /// </summary>
        public ObservableCollection<SalePrice> SalesPriceName
        {
            get => _salesPriceName;
            set
            {
                if (Equals(_salesPriceName, value))
                {
                    return;
                }
                _salesPriceName = value;
                RaisePropertyChanged("SalesPriceName");
            }
        }
        /// <summary>
        /// Poprzednie kryterium wyszukiwania
        /// </summary>
        private string OldSearch
        {
            get => _oldSearch;
            set
            {
                if (_oldSearch == value)
                {
                    return;
                }
                _oldSearch = value;
                RaisePropertyChanged("OldSearch");
            }
        }
        /// <summary>
        /// Source price chosen in the combo box; its Id decides which PriceDTO price feeds the new
        /// retail price.
        /// </summary>
        public SalePrice SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                {
                    return;
                }
                // The rows are rebuilt before the filter is cleared, so the cache that the filter
                // reads already holds rows for the new source price. For example, with filter "AB"
                // active, choosing another price rebuilds all rows. Setting the filter to empty
                // then makes InitializeArticleFilter reload the cache and keep every row, since
                // every string contains the empty string, and OldSearch becomes empty.
                _selectedItem = value;
                RaisePropertyChanged("SelectedItem");
                // Zmaiana wybranego Itemu powoduje inicjalizacje pol
                InitializeDataInDataGrid(_selectedItem);
                SearchArticleFilterForPrice = string.Empty; // Jak wynajdzielismy wczesniej wyszukac i zmienilismy dropdown czyscimy kriteria
            }
        }
        /// <summary>
        /// Pole odpowiedzialne za filtrowanie towarów for prices
        /// </summary>
        public string SearchArticleFilterForPrice
        {
            get => _searchArticleFilterForPrice;
            set
            {
                // Ordinal comparison, so a change of letter case alone still counts as a change
                // and reruns the filter.
                if (string.Equals(_searchArticleFilterForPrice, value, StringComparison.Ordinal))
                {
                    return;
                }
                _searchArticleFilterForPrice = value;
                RaisePropertyChanged("SearchArticleFilterForPrice");
                InitializeArticleFilter(_searchArticleFilterForPrice);
            }
        }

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
        public RelayCommand ChangePriceCommand
        {
            get => _changePriceCommand;

            set
            {
                if (Equals(_changePriceCommand, value))
                {
                    return;
                }

                _changePriceCommand = value;
                RaisePropertyChanged("ChangePriceCommand");
            }
        }
        public RelayCommand SaveForExternalServiceCommand
        {
            get => _saveForExternalServiceCommand;

            set
            {
                if (Equals(_saveForExternalServiceCommand, value))
                {
                    return;
                }

                _saveForExternalServiceCommand = value;
                RaisePropertyChanged("SaveForExternalServiceCommand");
            }
        }

        /// <summary>
        /// TreeArticles is created before it is filled, and GridData is set before the build that
        /// reads it. With null Prices, no rows are built and no cache is written. The services are
        /// assigned after the build, which does not use them.
        /// </summary>
        public FmGenerujCenyViewModel(PriceGeneratorVM pgvm)
        {
            _exceptionHandler = new UIExceptionHandler();

            TreeArticles = new ObservableCollection<PriceGeneratorDictionary>();
            SalesPriceName = new ObservableCollection<SalePrice>();

            // Inicjalizacja 
            GridData = pgvm.Prices; // Json co ma byc
            UserID = pgvm.UserID;
            // Wypelnij drzewo na starcie
            if (pgvm.Prices != null)
            {
                AddPositionsToTreeArticles();
            }
            // wypelnij to co ma byc w combo
            if (pgvm.SalePrices != null)
            {
                // Fills the combo choices; a null list leaves the combo empty.
                pgvm.SalePrices.ForEach(SalesPriceName.Add);
            }
            _priceService = pgvm.PriceService;
            _communication = pgvm.OnScreenCommunication;
            _historyService = pgvm.HistoryService;
            CloseWindowCommand = new RelayCommand(OnCloseWindowCommand);
            ChangePriceCommand = new RelayCommand(OnChangePriceCommand);
        }

        /// <summary>
        /// Zmien ceny: applies the new prices of the rows shown and records them in the history
        /// for the user.
        /// </summary>
        private void OnChangePriceCommand()
        {
            // Takes the rows currently shown, so with an active filter only the matching rows are
            // changed and recorded.
            var prices = TreeArticles.ToList();
            try
            {
                // The price change runs first; if it throws, no history entry is created and the
                // user sees the error instead of the confirmation. If the history call throws
                // after the prices were changed, the error is still shown.
                _priceService.ChangePrice(prices);
                _historyService.CreateNew(Converters.ConvertoToHistoryBase(prices, UserID));
                _communication.ConfirmPriceChange();
            }
            catch (Exception e)
            {
                // The exception is logged to the database with the method name and a description
                // before the error message is shown.
                _exceptionHandler.SaveExceptionInDB("OnChangePriceCommand", "Zmiana cen", e);
                _communication.ShowError("Nie udało się zmienić cen");
            }
        }

        /// <summary>
        /// Zamknij okienko
        /// </summary>
        private void OnCloseWindowCommand()
        {
            CloseAction.Invoke();
        }

        #region Helpers
        /// <summary>
        /// Builds the first rows with the base price as the source, as if that option were picked,
        /// without changing SelectedItem.
        /// </summary>
        private void AddPositionsToTreeArticles()
        {
            InitializeDataInDataGrid(new SalePrice()
            {
                Id = (int)PriceComboBox.BasePrice,
            });
        }
        /// <summary>
        /// Rebuilds every row from GridData, none when it is null, and rewrites the cache.
        /// </summary>
        private void InitializeDataInDataGrid(SalePrice sp)
        {
            // The rows are cleared and refilled in place, so the bound collection object stays the
            // same.
            TreeArticles.Clear();
            foreach (var towar in GridData ?? new System.Collections.Generic.List<PriceDTO>())
            {
                // These fields are copied as they are; only SalesPrice and NewDetal depend on the
                // chosen source price.
                PriceGeneratorDictionary p = new PriceGeneratorDictionary()
                {
                    ArtID = towar.Id,
                    ArtIdOrg = towar.IdOrg,
                    Index = towar.Index,
                    Prefix = towar.Prefix,
                    OldDetal = towar.BaseSalesPrice,
                    Percentage = towar.Precent,
                };
                // Picks the source price by Id. That price is shown as SalesPrice and passed with
                // Precent and BaseSalesPrice to CountPercent to get NewDetal. An Id not among
                // these four leaves both fields at their defaults.
                switch (sp.Id)
                {
                    case (int)PriceComboBox.SalesPriceFIFO: // FIFO
                        p.SalesPrice = towar.SalesPriceFIFO;
                        p.NewDetal = MathematicalOperations.CountPercent(towar.SalesPriceFIFO, towar.Precent, towar.BaseSalesPrice);
                        break;
                    case (int)PriceComboBox.BasePrice: // Podstawowa
                        p.SalesPrice = towar.BasePrice;
                        p.NewDetal = MathematicalOperations.CountPercent(towar.BasePrice, towar.Precent, towar.BaseSalesPrice);
                        break;
                    case (int)PriceComboBox.SalesPriceLast: // Ostatnia
                        p.SalesPrice = towar.SalesPriceLast;
                        p.NewDetal = MathematicalOperations.CountPercent(towar.SalesPriceLast, towar.Precent, towar.BaseSalesPrice);
                        break;
                    case (int)PriceComboBox.SalesPriceAverage: // Średnia
                        p.SalesPrice = towar.SalesPriceAverage;
                        p.NewDetal = MathematicalOperations.CountPercent(towar.SalesPriceAverage, towar.Precent, towar.BaseSalesPrice);
                        break;
                }
                // After the loop, the full unfiltered list is written as JSON to
                // GlobalProperties.TreeArticles, which the search filter reads.
                TreeArticles.Add(p);
            }
            // Sejwowanie do pamięci podręcznhej
            GlobalProperties.TreeArticles = Converters.SerializeToJson(TreeArticles.ToList());
        }
        /// <summary>
        /// Filtr w cenach
        /// </summary>
        /// <param name="searchArticleFilter"></param>
        private void InitializeArticleFilter(string searchArticleFilter)
        {
            // Zabezpieczenie before changing selected item in ComboBox literki musza być bez zmian
            if (string.IsNullOrEmpty(searchArticleFilter) && string.IsNullOrEmpty(OldSearch))
            {
                // Nothing to do when the text is empty and no filter was applied before, as
                // happens when SelectedItem resets the filter the first time.
                return;
            }
            if (!string.IsNullOrEmpty(OldSearch) && searchArticleFilter.Length < OldSearch.Length)
            {
                TreeArticles = new ObservableCollection<PriceGeneratorDictionary>(Converters.DeserializeFromJson<System.Collections.Generic.List<PriceGeneratorDictionary>>(GlobalProperties.TreeArticles));
            }
            // The filter is applied to the full cached list each time, not to the rows now shown,
            // so deleting characters widens the result again.
            var source = Converters.DeserializeFromJson<System.Collections.Generic.List<PriceGeneratorDictionary>>(GlobalProperties.TreeArticles);
            // The text is upper-cased before an ordinal Contains on Prefix_Index; for example "ab"
            // keeps rows whose Prefix_Index contains "AB". A fresh collection replaces
            // TreeArticles, so the view rebinds.
            TreeArticles = new ObservableCollection<PriceGeneratorDictionary>(source.Where(w => w.Prefix_Index.Contains(searchArticleFilter.ToUpper())));
            // Remembered so the next call can compare lengths.
            OldSearch = searchArticleFilter;
        }
        #endregion
    }
}
