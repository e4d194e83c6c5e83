/*
 * Drives a window that attaches chosen rotations, subgroups or price intervals to one parent node
 * (a discount group, subgroup or rotation), and in price-interval mode also lets the user add,
 * edit and delete intervals. The constructor copies the AssaignToBranch settings, records the
 * parent by its runtime type, creates the commands, then builds the UniversalGroup rows and picks
 * which buttons show. Assigning collects the checked rows and dispatches on ParentType to a
 * per-parent method. That method looks each row's ID up in RawObjects, sets parent links and IDs,
 * and saves through the matching branch service. Interval editing goes through the window manager
 * and then ReloadPriceIntervals, which rebuilds RawObjects, PriceIntervals and UniversalGroup
 * together.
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
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmPrzypiszDoGaleziViewModel : ViewModelBase
    {
        #region propertyes

        /// <summary>
        /// Every property below follows one pattern: the backing field is compared first and
        /// PropertyChanged is raised only on a real change, so rebinding the same value does not
        /// refresh the view.
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string MiddleText
        {
            get => _middleText;
            set
            {
                if (string.Equals(_middleText, value, StringComparison.Ordinal)) return;
                _middleText = value;
                RaisePropertyChanged("MiddleText");
            }
        }

        public string CloseButton
        {
            get => _closeButton;
            set
            {
                if (string.Equals(_closeButton, value, StringComparison.Ordinal)) return;
                _closeButton = value;
                RaisePropertyChanged("CloseButton");
            }
        }

        /// <summary>
        /// True only when the listed positions are price intervals, to show the add, edit and
        /// delete buttons; set by SetButtonVisibility.
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value) return;
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Always the opposite of IsVisible, so the assign button shows for every other list type.
        /// </summary>
        public bool IsVisibleAssign
        {
            get => _isVisibleAssign;
            set
            {
                if (_isVisibleAssign == value) return;
                _isVisibleAssign = value;
                RaisePropertyChanged("IsVisibleAssign");
            }
        }

        /// <summary>
        /// Read once in the constructor. In price-interval mode, true builds rows from RawObjects
        /// and false builds them from the parent's own interval children.
        /// </summary>
        public bool CopyPriceIntervals
        {
            get => _copyPriceIntervals;
            set
            {
                if (_copyPriceIntervals == value) return;
                _copyPriceIntervals = value;
                RaisePropertyChanged("CopyPriceIntervals");
            }
        }

        /// <summary>
        /// Must be assigned before CloseWindowCommand or AddToBranchCommand runs, because
        /// CloseWindow invokes it directly.
        /// </summary>
        public Action CloseAction
        {
            get => _closeAction;
            set
            {
                if (Equals(_closeAction, value)) return;
                _closeAction = value;
                RaisePropertyChanged("CloseAction");
            }
        }

        /// <summary>
        /// Holds a deferred LINQ query rather than a list, so each enumeration re-filters against
        /// the current AlreadySavedOnBranch contents.
        /// </summary>
        public IEnumerable<PriceIntervals> PriceIntervals
        {
            get => _priceIntervals;
            set
            {
                if (Equals(_priceIntervals, value)) return;
                _priceIntervals = value;
                RaisePropertyChanged("PriceIntervals");
            }
        }

        public ObservableCollection<UniversalGroup> UniversalGroup
        {
            get => _universalGroup;
            set
            {
                if (Equals(_universalGroup, value)) return;
                _universalGroup = value;
                RaisePropertyChanged("UniversalGroup");
            }
        }

        /// <summary>
        /// IDs of positions already on the branch. ReloadPriceIntervals appends to this list in
        /// place, so the caller's list object from AssaignToBranch is changed too.
        /// </summary>
        public List<int> AlreadySavedOnBranch
        {
            get => _alreadySavedOnBranch;
            set
            {
                if (Equals(_alreadySavedOnBranch, value)) return;
                _alreadySavedOnBranch = value;
                RaisePropertyChanged("AlreadySavedOnBranch");
            }
        }

        /// <summary>
        /// DG, SG, Rot and PI: AssaignBaseObject sets only the one matching the base object's type;
        /// the others stay null.
        /// </summary>
        public DiscountGroup DG
        {
            get => _dG;
            set
            {
                if (Equals(_dG, value)) return;
                _dG = value;
                RaisePropertyChanged("DG");
            }
        }

        public SubGroup SG
        {
            get => _sG;
            set
            {
                if (Equals(_sG, value)) return;
                _sG = value;
                RaisePropertyChanged("SG");
            }
        }

        public Rotation Rot
        {
            get => _rot;
            set
            {
                if (Equals(_rot, value)) return;
                _rot = value;
                RaisePropertyChanged("Rot");
            }
        }

        public PriceIntervals PI
        {
            get => _pI;
            set
            {
                if (Equals(_pI, value)) return;
                _pI = value;
                RaisePropertyChanged("PI");
            }
        }

        /// <summary>
        /// Kept untyped so OpenNewPIWindow can pass it through dynamic into a new interval's
        /// Parent, whatever node type it is.
        /// </summary>
        public object Parent
        {
            get => _parent;
            set
            {
                if (Equals(_parent, value)) return;
                _parent = value;
                RaisePropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Derived from the base object's runtime type, not from atb.BranchType. SelectParentType
        /// dispatches on it, while _currentBranchType describes the listed positions.
        /// </summary>
        public BranchType ParentType
        {
            get => _parentType;
            set
            {
                if (_parentType == value) return;
                _parentType = value;
                RaisePropertyChanged("ParentType");
            }
        }

        public RelayCommand AddToBranchCommand
        {
            get => _AddToBranchCommand;
            set
            {
                if (Equals(_AddToBranchCommand, value)) return;
                _AddToBranchCommand = value;
                RaisePropertyChanged("AddToBranchCommand");
            }
        }

        public RelayCommand CloseWindowCommand
        {
            get => _CloseWindowCommand;
            set
            {
                if (Equals(_CloseWindowCommand, value)) return;
                _CloseWindowCommand = value;
                RaisePropertyChanged("CloseWindowCommand");
            }
        }

        public RelayCommand OpenAddNewPriceIntervalsWindow
        {
            get => _OpenAddNewPriceIntervalsWindow;
            set
            {
                if (Equals(_OpenAddNewPriceIntervalsWindow, value)) return;
                _OpenAddNewPriceIntervalsWindow = value;
                RaisePropertyChanged("OpenAddNewPriceIntervalsWindow");
            }
        }

        public RelayCommand EditPriceIntervalCommand
        {
            get => _EditPriceIntervalCommand;
            set
            {
                if (Equals(_EditPriceIntervalCommand, value)) return;
                _EditPriceIntervalCommand = value;
                RaisePropertyChanged("EditPriceIntervalCommand");
            }
        }

        public RelayCommand DeleteSelectedpriceIntervalCommand
        {
            get => _DeleteSelectedpriceIntervalCommand;
            set
            {
                if (Equals(_DeleteSelectedpriceIntervalCommand, value)) return;
                _DeleteSelectedpriceIntervalCommand = value;
                RaisePropertyChanged("DeleteSelectedpriceIntervalCommand");
            }
        }

        #endregion

        private string _title;
        private string _middleText;
        /// <summary>
        /// Cancel caption by default; AddToBranch swaps it for a close caption once an assignment
        /// has been saved.
        /// </summary>
        private string _closeButton = @"Anuluj";
        /// <summary>
        /// Candidate objects for the list. Assign methods cast it with "as" to Rotation[],
        /// SubGroup[] or PriceIntervals[], which gives null if the array's real element type
        /// differs.
        /// </summary>
        private object[] RawObjects;
        private bool _isVisible;
        private bool _isVisibleAssign;
        private bool _copyPriceIntervals;
        private Action _closeAction;
        private IEnumerable<PriceIntervals> _priceIntervals;
        private ObservableCollection<UniversalGroup> _universalGroup;
        private List<int> _alreadySavedOnBranch;
        private DiscountGroup _dG;
        private SubGroup _sG;
        private Rotation _rot;
        private PriceIntervals _pI;
        private object _parent;
        private BranchType _parentType;

        Utility _utility;
        private RelayCommand _AddToBranchCommand;
        private RelayCommand _CloseWindowCommand;
        private RelayCommand _OpenAddNewPriceIntervalsWindow;
        private RelayCommand _EditPriceIntervalCommand;
        private RelayCommand _DeleteSelectedpriceIntervalCommand;

        private readonly CollectionModification _collectionModification;
        private IBranch<SubGroup> _subGroupService;
        private IBranch<Rotation> _rotationService;
        private readonly IBranch<PriceIntervals> _PIservice;
        private readonly IOnScreenCommunication _communication;
        private readonly IUIExceptionHandler _exceptionService;
        private readonly IWindowManager _windowManager;

        /// <summary>
        /// Type of the positions being listed and assigned, fixed at construction.
        /// </summary>
        private readonly BranchType _currentBranchType;
        private readonly IDictionaryDiscoutGroupManager _dictionaryDiscoutGroupService;

        /// <summary>
        /// The order matters: SetBasicWindowOptions must fill RawObjects, AlreadySavedOnBranch and
        /// CopyPriceIntervals before AssaignUniversalGroup reads them, and AssaignBaseObject must
        /// set ParentType before any command can run.
        /// </summary>
        public FmPrzypiszDoGaleziViewModel(AssaignToBranch atb)
        {
            #region Assaigning only

            _windowManager = atb.WindowManager;
            _communication = new OnScreenCommunication(atb.WindowManager);
            _collectionModification = new CollectionModification();
            _utility = new Utility();
            _exceptionService = new UIExceptionHandler();
            _PIservice = new PriceIntervalsLogicService();
            _subGroupService = new SubGroupLogicService();
            _rotationService = new RotationLogicService();
            _dictionaryDiscoutGroupService = new DictionaryDiscoutGroupManager();

            _currentBranchType = atb.BranchType;

            #endregion

            SetBasicWindowOptions(atb);
            AssaignBaseObject(atb.BaseObject);
            #region Command assaigment

            AddToBranchCommand = new RelayCommand(() => AddToBranch());
            CloseWindowCommand = new RelayCommand(() => CloseWindow());
            OpenAddNewPriceIntervalsWindow = new RelayCommand(() => OpenNewPIWindow());
            EditPriceIntervalCommand = new RelayCommand(() => EditPriceInterval());
            DeleteSelectedpriceIntervalCommand = new RelayCommand(() => RemoveGroup());

            #endregion

            // CopyPriceIntervals here already holds atb.CopyPriceIntervals, set by
            // SetBasicWindowOptions.
            AssaignUniversalGroup(atb, CopyPriceIntervals, _currentBranchType);
            SetButtonVisibility(_currentBranchType);
        }

        /// <summary>
        /// Returns without building rows when there is no base object, leaving UniversalGroup null.
        /// Rotation, discount group and subgroup lists are built from RawObjects minus nothing
        /// special; price intervals branch on copyIntervals.
        /// </summary>
        private void AssaignUniversalGroup(AssaignToBranch atb, bool copyIntervals, BranchType currentBranchType)
        {
            if (atb == null || atb.BaseObject == null) return;
            switch (currentBranchType)
            {
                case BranchType.Rotation:
                case BranchType.DiscountGroup:
                case BranchType.SubGroup:
                    UniversalGroup = _collectionModification.GenerateDataForAddToBranchVM(AlreadySavedOnBranch, RawObjects, _currentBranchType);
                    break;
                case BranchType.PriceIntervals:
                    if (copyIntervals)
                    {
                        UniversalGroup = _collectionModification.GenerateDataForAddToBranchVM(AlreadySavedOnBranch, RawObjects, _currentBranchType);
                    }
                    else
                    {
                        // Casts the base object to ITreeNode, which throws if it is not one. The
                        // exact-type GetType comparison skips any child whose type only derives
                        // from PriceIntervals.
                        PriceIntervals = ((ITreeNode)atb.BaseObject).Children.Where(w => w.GetType() == typeof(PriceIntervals)).Select(s => (PriceIntervals)s);
                        // This overload receives only the parent's intervals, so the rows list
                        // what is already under the parent rather than candidates to copy.
                        UniversalGroup = _collectionModification.GenerateDataForAddToBranchVM(PriceIntervals.ToArray(), _currentBranchType);
                    }
                    break;
            }

        }
        /// <summary>
        ///  title, middletext, rowobjects, already saved positions, copyPriceIntervals
        /// </summary>
        private void SetBasicWindowOptions(AssaignToBranch atb)
        {
            // Plain copies from the request; RawObjects and AlreadySavedOnBranch keep the caller's
            // instances, so later changes are visible to the caller.
            Title = atb.Title;
            MiddleText = atb.MiddleText;
            RawObjects = atb.RawObjects;
            AlreadySavedOnBranch = atb.AlreadySavedOnBranch;
            CopyPriceIntervals = atb.CopyPriceIntervals;
        }

        /// <summary>
        /// Type pattern match on the base object. A type outside the four cases leaves ParentType
        /// at its default and Parent null.
        /// </summary>
        private void AssaignBaseObject(object baseObject)
        {
            switch (baseObject)
            {
                case DiscountGroup _:
                    ParentType = BranchType.DiscountGroup;
                    DG = baseObject as DiscountGroup;
                    Parent = baseObject;
                    break;
                case SubGroup _:
                    ParentType = BranchType.SubGroup;
                    SG = baseObject as SubGroup;
                    Parent = baseObject;
                    break;
                case Rotation _:
                    ParentType = BranchType.Rotation;
                    Rot = baseObject as Rotation;
                    Parent = baseObject;
                    break;
                case PriceIntervals _:
                    ParentType = BranchType.PriceIntervals;
                    PI = baseObject as PriceIntervals;
                    Parent = baseObject;
                    break;
            }

        }

        /// <summary>
        /// Price-interval mode shows the interval management buttons and hides assign; every other
        /// branch type does the reverse.
        /// </summary>
        private void SetButtonVisibility(BranchType cb)
        {
            if (cb == BranchType.PriceIntervals)
            {
                IsVisible = true;
                IsVisibleAssign = false;
            }
            else
            {
                IsVisible = false;
                IsVisibleAssign = true;
            }
        }


        private void OpenNewPIWindow()
        {
            // The new interval gets the current parent and the full interval set, presumably for
            // the dialog's own checks.
            _windowManager.OpenWindowToAddOrEditPriceIntervals(new PriceIntervalsHandler()
            {
                Mode = Mode.Adding,
                BranchType = ParentType,
                PriceInterval = new PriceIntervals() { Parent = (dynamic)Parent },
                AllPriceInterval = PriceIntervals,
                OnScreenCommunication = _communication

            });
            // Reloads with ifAdd true, so any interval created in the dialog is added to
            // AlreadySavedOnBranch and shows in the list.
            ReloadPriceIntervals(true);
        }

        /// <summary>
        /// Re-reads every interval from the service and returns early on null. Example:
        /// AlreadySavedOnBranch {3,5}, service IDs 3,5,7,9, and the helper returns {7}; the list
        /// becomes {3,5,7}, so PriceIntervals yields 3, 5 and 7 and leaves 9 out.
        /// </summary>
        private void ReloadPriceIntervals(bool ifAdd = false)
        {
            var basicData = _PIservice.GetAllPositions();
            if (basicData == null) return;
            // Must run before RawObjects is replaced, because the helper compares the fresh data
            // with the previous RawObjects.
            if (ifAdd) AlreadySavedOnBranch.AddRange(_collectionModification.AddPriceIntervalsToAlreadySavedCollection(basicData, RawObjects));
            RawObjects = basicData;
            PriceIntervals = basicData.Where(w => AlreadySavedOnBranch.Contains(w.ID));
            if (PriceIntervals == null) return;
            UniversalGroup = _collectionModification.GenerateDataForAddToBranchVM(PriceIntervals.ToArray(), _currentBranchType);
        }

        /// <summary>
        /// Public entry for the assign dispatch. A PriceIntervals parent has no case, so nothing is
        /// saved for it.
        /// </summary>
        public void SelectParentType(IEnumerable<UniversalGroup> selectedPosition)
        {
            switch (ParentType)
            {
                case BranchType.DiscountGroup:
                    AssaignToDiscountGroup(selectedPosition);
                    break;
                case BranchType.Rotation:
                    AssaignToRotation(selectedPosition.ToList());
                    break;
                case BranchType.SubGroup:
                    AssaignToSubGroup(selectedPosition.ToList());
                    break;
            }
        }
        private void AddToBranch()
        {
            // Null rows are skipped; the query is deferred and evaluated by Any and again by the
            // dispatch.
            var selectedPosition = UniversalGroup.Where(w => w != null && w.IsChecked);
            // With nothing checked the method returns silently, with no message and the window
            // left open.
            if (selectedPosition == null || !selectedPosition.Any()) return;
            SelectParentType(selectedPosition);
            // Confirmation is shown after all saves, then the caption changes before the window
            // closes.
            _communication.ConfirmOperation();
            CloseButton = @"Zamknij";
            CloseWindow();
        }

        /// <summary>
        /// For each checked row, finds the raw object with the same ID, links it to DG and saves it
        /// through its branch service. It then registers it in the discount-group dictionary. Every
        /// checked ID is expected to exist in RawObjects.
        /// </summary>
        private void AssaignToDiscountGroup(IEnumerable<UniversalGroup> selectedPosition)
        {
            foreach (var item in selectedPosition)
            {
                switch (_currentBranchType)
                {
                    case BranchType.Rotation:
                        var selectedRotation = (RawObjects as Rotation[]).FirstOrDefault(w => w.ID == item.ID);
                        selectedRotation.GroupID = DG.ID;
                        selectedRotation.Parent = DG;
                        _rotationService.CreateNew(selectedRotation);
                        _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(selectedRotation, selectedRotation.Name);
                        break;
                    case BranchType.SubGroup:
                        var selectedSubGroup = (RawObjects as SubGroup[]).FirstOrDefault(w => w.ID == item.ID);
                        selectedSubGroup.SubGroupParent = DG.ID;
                        selectedSubGroup.Parent = DG;
                        _subGroupService.CreateNew(selectedSubGroup);
                        _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(selectedSubGroup, selectedSubGroup.Name);
                        break;
                    case BranchType.PriceIntervals:
                        var selectedPriceInterval = (RawObjects as PriceIntervals[]).FirstOrDefault(w => w.ID == item.ID);
                        selectedPriceInterval.DiscoutGroup = DG.ID;
                        selectedPriceInterval.Parent = DG;
                        // Subgroup and rotation are zeroed so the interval hangs directly under
                        // the discount group, whatever it was attached to before.
                        selectedPriceInterval.SubGroup = 0;
                        selectedPriceInterval.Rotation = 0;
                        _PIservice.CreateNew(selectedPriceInterval);

                        // Intervals have no name here, so the dictionary entry uses a helper
                        // object built by LocalConverter instead of Name.
                        _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(selectedPriceInterval, LocalConverter.GenerateHelperObjectForPriceIntervals(selectedPriceInterval));
                        break;

                }
            }


        }
        /// <summary>
        /// Links rotations or price intervals to SG; rows whose ID is not found in RawObjects are
        /// skipped. Listed subgroups or discount groups have no case and are ignored.
        /// </summary>
        private void AssaignToSubGroup(List<UniversalGroup> selectedPosition)
        {


            foreach (var item in selectedPosition)
            {
                switch (_currentBranchType)
                {
                    case BranchType.Rotation:
                        var selectedRotation = (RawObjects as Rotation[]).Where(w => w.ID == item.ID).FirstOrDefault();
                        if (selectedRotation != null)
                        {
                            selectedRotation.GroupID = SG.ID;
                            selectedRotation.Parent = SG;
                            _rotationService.CreateNew(selectedRotation);
                            _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(selectedRotation, selectedRotation.Name);
                        }
                        break;
                    case BranchType.PriceIntervals:
                        var selectedPriceInterval = (RawObjects as PriceIntervals[]).Where(w => w.ID == item.ID).FirstOrDefault();
                        if (selectedPriceInterval != null)
                        {
                            selectedPriceInterval.SubGroup = SG.ID;
                            // The interval's discount group is inherited from the subgroup's own
                            // parent, keeping both levels consistent. Example: SG.ID 12 with
                            // SubGroupParent 4 gives SubGroup 12 and DiscoutGroup 4.
                            selectedPriceInterval.DiscoutGroup = SG.SubGroupParent; 
                            selectedPriceInterval.Rotation = 0;
                            selectedPriceInterval.Parent = SG;
                            _PIservice.CreateNew(selectedPriceInterval);
                            _dictionaryDiscoutGroupService.AddNewDiscoutPositionToDictionary(selectedPriceInterval, LocalConverter.GenerateHelperObjectForPriceIntervals(selectedPriceInterval));
                        }

                        break;
                }

            }
        }

        /// <summary>
        /// Always treats RawObjects as price intervals, whatever _currentBranchType is, and writes
        /// no dictionary entry, unlike the other two assign methods.
        /// </summary>
        private void AssaignToRotation(List<UniversalGroup> selected)
        {


            foreach (var item in selected)
            {
                var selectedPriceInterval = (RawObjects as PriceIntervals[]).Where(w => w.ID == item.ID).FirstOrDefault();
                if (selectedPriceInterval != null)
                {
                    selectedPriceInterval.Rotation = Rot.ID;
                    // The discount group is copied from the rotation's parent, or from the parent
                    // of its subgroup, so Rot.Parent must be set before this window is used with a
                    // rotation parent.
                    var subGroup = Rot.Parent as SubGroup;
                    // Example: Rot.Parent is a subgroup with ID 12 and SubGroupParent 4, giving
                    // SubGroup 12 and DiscoutGroup 4; if Rot.Parent is a discount group with ID 4,
                    // SubGroup becomes 0 and DiscoutGroup 4.
                    selectedPriceInterval.SubGroup = subGroup?.ID ?? 0;
                    selectedPriceInterval.DiscoutGroup = subGroup?.SubGroupParent ?? Rot.Parent.ID;
                    _PIservice.CreateNew(selectedPriceInterval);
                }

            }
        }

        /// <summary>
        /// Opens one edit dialog per checked row, one after another, reloading after each. The
        /// Where query was built on the UniversalGroup instance present at the start, so the loop
        /// keeps walking those rows even though each reload replaces the property.
        /// </summary>
        private void EditPriceInterval()
        {
            var checkedPosition = UniversalGroup.Where(w => w.IsChecked);
            if (checkedPosition.Any())
            {
                foreach (var item in checkedPosition)
                {
                    var priceIntervalsHandler = new PriceIntervalsHandler()
                    {
                        BranchType = item.BranchType,
                        Mode = Mode.Editing,
                        PriceInterval = PriceIntervals.Where(w => w.ID == item.ID).FirstOrDefault(),
                        AllPriceInterval = PriceIntervals,
                        OnScreenCommunication = _communication
                    };
                    _windowManager.OpenWindowToAddOrEditPriceIntervals(priceIntervalsHandler);
                    ReloadPriceIntervals();
                }
            }
            else { _windowManager.OpenCommunicationWindow(new CommunicationBase() { CommunicationType = CommunicationType.Information, Information = @"Zaznacz pozycje do edycji." }); }
        }

        private void RemoveGroup()
        {
            // Collects the IDs of checked rows; ToArray below fixes the set before the service
            // removes them.
            var selectedToRemove = UniversalGroup.Where(w => w.IsChecked).Select(s => s.ID);
            if (selectedToRemove.Any())
            {
                _PIservice.RemovePosition(selectedToRemove.ToArray());
                // The reload drops the removed IDs from the list, because the service no longer
                // returns them, even though they stay in AlreadySavedOnBranch.
                ReloadPriceIntervals();
            }
            else { _windowManager.OpenCommunicationWindow(new CommunicationBase() { CommunicationType = CommunicationType.Information, Information = @"Zaznacz pozycje do usunięcia." }); }
        }

        /// <summary>
        /// Closing is delegated entirely to the view through CloseAction.
        /// </summary>
        private void CloseWindow()
        {
            CloseAction();
        }
    }
}
