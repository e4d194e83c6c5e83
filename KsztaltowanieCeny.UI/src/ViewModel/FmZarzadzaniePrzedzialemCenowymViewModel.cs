/*
 * Backs a window that lists price intervals from four branch services, filters them by name and
 * opens add and edit dialogs through the window manager. The constructor takes the services from
 * the passed dictionary, wires the commands and calls LoadData. LoadData builds the branch tree,
 * prefixes parent names and publishes only rows without a parent into PriceIntervals. After add,
 * edit and delete the list is rebuilt from the services, so PriceIntervals is replaced rather than
 * changed in place. Rows are chosen by their IsCheckedInMenu flag, and SearchFilter and SetFilter
 * share OldValue to decide between narrowing and reloading.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmZarzadzaniePrzedzialemCenowymViewModel : ViewModelBase
    {
        private Action _closeAction;
        /// <summary>
        /// Set by whoever owns the view; the close command only invokes it, so closing the window
        /// is left to that owner.
        /// </summary>
        public Action CloseAction { get { return _closeAction; } set { if (Equals(_closeAction, value)) { return; } _closeAction = value; RaisePropertyChanged(() => CloseAction); } }
        private RelayCommand _addNewPriceIntervalCommand;
        public RelayCommand AddNewPriceIntervalCommand { get { return _addNewPriceIntervalCommand; } set { if (Equals(_addNewPriceIntervalCommand, value)) { return; } _addNewPriceIntervalCommand = value; RaisePropertyChanged(() => AddNewPriceIntervalCommand); } }
        private RelayCommand _editPriceIntervalCommand;
        public RelayCommand EditPriceIntervalCommand { get { return _editPriceIntervalCommand; } set { if (Equals(_editPriceIntervalCommand, value)) { return; } _editPriceIntervalCommand = value; RaisePropertyChanged(() => EditPriceIntervalCommand); } }
        private RelayCommand _deleteSelectedpriceIntervalCommand;
        public RelayCommand DeleteSelectedpriceIntervalCommand { get { return _deleteSelectedpriceIntervalCommand; } set { if (Equals(_deleteSelectedpriceIntervalCommand, value)) { return; } _deleteSelectedpriceIntervalCommand = value; RaisePropertyChanged(() => DeleteSelectedpriceIntervalCommand); } }
        private RelayCommand _closePriceIntervalCommand;
        public RelayCommand ClosePriceIntervalCommand { get { return _closePriceIntervalCommand; } set { if (Equals(_closePriceIntervalCommand, value)) { return; } _closePriceIntervalCommand = value; RaisePropertyChanged(() => ClosePriceIntervalCommand); } }

        private ObservableCollection<PriceIntervals> _priceIntervals;
        /// <summary>
        /// Replaced wholesale by LoadData and SetFilter; the setter raises a change each time, so
        /// bindings pick up the new collection.
        /// </summary>
        public ObservableCollection<PriceIntervals> PriceIntervals { get { return _priceIntervals; } set { if (Equals(_priceIntervals, value)) { return; } _priceIntervals = value; RaisePropertyChanged(() => PriceIntervals); } }
        private List<PriceIntervals> _rawPriceIntervals;
        public List<PriceIntervals> RawPriceIntervals { get { return _rawPriceIntervals; } set { if (Equals(_rawPriceIntervals, value)) { return; } _rawPriceIntervals = value; RaisePropertyChanged(() => RawPriceIntervals); } }
        /// <summary>
        /// Starting empty means the first non-empty filter always extends it, because every string
        /// starts with "", so the first keystroke narrows the loaded list without a reload.
        /// </summary>
        private string _oldValue = "";
        private Utility _utility;
        private readonly IWindowManager _windowManager;
        private readonly IBranch<PriceIntervals> _PIservice;
        private readonly IBranch<DiscountGroup> _DgService;
        private readonly IBranch<SubGroup> _SgService;
        private readonly IBranch<Rotation> _RotService;

        private string OldValue
        {
            get { return _oldValue; }
            set
            {
                if (string.Equals(_oldValue, value, System.StringComparison.Ordinal)) { return; }
                _oldValue = value;
                RaisePropertyChanged(() => OldValue);
            }
        }

        private string _searchFilter;
        public string SearchFilter
        {
            get { return _searchFilter; }
            set
            {
                if (string.Equals(_searchFilter, value, System.StringComparison.Ordinal)) { return; }
                _searchFilter = value;
                RaisePropertyChanged(() => SearchFilter);
                // SetFilter runs only when the text really changes, since the ordinal equality
                // check returns early otherwise.
                SetFilter(_searchFilter);
            }
        }

        /// <summary>
        /// LoadData comes last because it reads every service assigned above.
        /// </summary>
        public FmZarzadzaniePrzedzialemCenowymViewModel(PriceIntervalsDictionary p)
        {
            _PIservice = p.PiService;
            _DgService = p.DgService;
            _SgService = p.SgService;
            _RotService = p.RotService;
            _windowManager = p.WindowManager;
            _utility = new Utility();

            AddNewPriceIntervalCommand = new RelayCommand(AddNewPriceInterval);
            ClosePriceIntervalCommand = new RelayCommand(ClosePriceInterval);
            EditPriceIntervalCommand = new RelayCommand(EditPriceInterval);
            DeleteSelectedpriceIntervalCommand = new RelayCommand(RemoveGroup);

            LoadData();
        }

        private void RemoveGroup()
        {
            // Only rows whose IsCheckedInMenu flag is set are removed, identified by ID; ToArray
            // evaluates the query before the service call and the reload.
            var toDelete = PriceIntervals.Where(w => w.IsCheckedInMenu).Select(s => s.ID);
            _PIservice.RemovePosition(toDelete.ToArray());
            ReloadPositions();
        }
        private void EditPriceInterval()
        {
            // Captured before the loop so the confirmation depends on whether any row was checked.
            var edited = PriceIntervals.Any(w => w.IsCheckedInMenu);
            foreach (PriceIntervals pi in PriceIntervals.Where(w => w.IsCheckedInMenu))
            {
                // Each checked row opens its own dialog in turn. The branch type is derived from
                // the row, and the dialog gets the currently shown list, which may be a filtered
                // one.
                var p = new PriceIntervalsHandler() { BranchType = _utility.SetBranch(pi), Mode = Mode.Editing, PriceInterval = pi, AllPriceInterval = PriceIntervals, OnScreenCommunication = new OnScreenCommunication(_windowManager) };
                _windowManager.OpenWindowToAddOrEditPriceIntervals(p);
            }
            // The rows are rebuilt from the services so edits made in the dialogs appear.
            ReloadPositions();
            // The confirmation is shown after the loop only when a row was checked.
            if (!edited) return;
            var communication = new CommunicationBase { CommunicationType = CommunicationType.Information, Information = "Pozycja została pomyślnie edytowana" };
            _windowManager.OpenCommunicationWindow(communication);
        }
        private void ClosePriceInterval()
        {
            CloseAction.Invoke();
        }
        private void AddNewPriceInterval()
        {
            // New intervals of the dictionary hang on no branch.
            var p = new PriceIntervalsHandler() { BranchType = BranchType.NoBranch, Mode = Mode.Adding, PriceInterval = new PriceIntervals(), AllPriceInterval = PriceIntervals, OnScreenCommunication = new OnScreenCommunication(_windowManager) };
            _windowManager.OpenWindowToAddOrEditPriceIntervals(p);
            // The list is rebuilt so the new interval appears.
            ReloadPositions();
        }
        private void SetFilter(string searchFilter)
        {
            // Null or empty text clears OldValue and shows the full list again.
            if (string.IsNullOrEmpty(searchFilter))
            {
                OldValue = string.Empty;
                ReloadPositions();
                return;
            }
            // OldValue is the text the current list was narrowed by; a filter that does not extend
            // it means characters were deleted or replaced and the list must be rebuilt from the
            // services before filtering again.
            if (!searchFilter.StartsWith(OldValue, System.StringComparison.Ordinal))
            {
                // Example: with OldValue "ab", typing "abc" skips the reload and narrows the
                // current rows; changing to "ax" reloads all rows first, then filters.
                ReloadPositions();
            }
            OldValue = searchFilter;
            // Filtering narrows the current list, so typing more characters only refines it; any
            // other text reloads the full list first, because removed rows cannot be recovered
            // from the narrowed collection. Matching is case-insensitive and results are ordered
            // by Name.
            PriceIntervals = new ObservableCollection<PriceIntervals>(PriceIntervals.Where(w => w.Name.ToUpper().Contains(searchFilter.ToUpper())).OrderBy(o => o.Name));
        }
        private void ReloadPositions()
        {
            LoadData();
        }
        private void LoadData()
        {
            // The full list from each of the four services is gathered into one
            // GroupedTreeBranches.
            GroupedTreeBranches groupedTreeBranches = new GroupedTreeBranches
            {
                DiscountGroup = _DgService.GetAllPositions(),
                SubGroup = _SgService.GetAllPositions(),
                Rotation = _RotService.GetAllPositions(),
                PriceIntervals = _PIservice.GetAllPositions(),
            };
            // Runs before AddParents, which reads each price interval's Parent.
            _utility.GenerateParentObjects(groupedTreeBranches);

            // Rows that are null or have a Parent are dropped, so only top-level intervals are
            // shown. Rows with a Parent still leave the name prefix on their Parent, added in
            // AddParentNameAndMiddleText.
            var itemsSource = AddParents(groupedTreeBranches).Where(w => w != null && w.Parent == null).ToArray();

            PriceIntervals = new ObservableCollection<PriceIntervals>(itemsSource);
        }
        private List<PriceIntervals> AddParents(GroupedTreeBranches groupedTreeBranches)
        {
            // Parentless rows come first in service order, followed by rows that have a Parent.
            List<PriceIntervals> tmp = groupedTreeBranches.PriceIntervals.Where(w => w.Parent == null).ToList();
            tmp.AddRange(groupedTreeBranches.PriceIntervals.Where(w => w.Parent != null));
            return AddParentNameAndMiddleText(tmp);
        }
        private static List<PriceIntervals> AddParentNameAndMiddleText(List<PriceIntervals> list)
        {
            // The prefix check looks for the text being prepended, so a Parent name reached twice
            // gains the prefix once.
            list.Where(w => w.Parent != null).ToList().ForEach(f => f.Parent.Name = !f.Parent.Name.StartsWith("  rodzic: ") ? ("  rodzic: " + f.Parent.Name) : f.Parent.Name);
            var tmp = list.Where(w => w.Parent == null).ToList();
            // Only rows with a Parent are sorted by Name; parentless rows keep their earlier order
            // ahead of them.
            tmp.AddRange(list.Where(w => w.Parent != null).OrderBy(o => o.Name));
            return tmp;
        }
    }
}
