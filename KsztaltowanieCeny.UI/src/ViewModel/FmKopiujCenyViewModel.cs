/*
 * Drives a window that copies the price intervals of one chosen branch onto other branches the
 * user ticks in a tree. The constructor takes the tree, the chosen branch and the services from a
 * CopyPriceVM. It then lists the chosen branch's intervals as text lines. Checkbox commands toggle
 * branches in BranchesToChange. The save button replaces each ticked branch's own intervals with
 * copies, then rebuilds WholeTree from the branch service. Typing in SearchFilter rebuilds the
 * tree either in full or filtered.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using TreeNode = KsztaltowanieCeny.Logic.Models.TreeNode;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmKopiujCenyViewModel : ViewModelBase, INotifyPropertyChanged
    {
        public TreeNode _wholeTree;
        private string _index = string.Empty;
        private string _search;
        public string SearchFilter {
            get { return _search; }
            set {
                if (string.Equals(_search, value, StringComparison.Ordinal)) return;
                _search = value;
                RaisePropertyChanged("SearchFilter");
                // The filter runs after the change notification and only when the text really
                // changed.
                InitializeTreeFilter(_search);
            }
        }
        public string Index {
            get { return _index; }
            set {
                if (string.Equals(_index, value, StringComparison.Ordinal))
                    return;

                _index = value;
                RaisePropertyChanged("Index");
            }
        }
        // Focused part of the tree;
        private TreeNode chosenBranch;
        /// <summary>
        /// Holds the target branches. Membership uses TreeNode's equality, so each node is stored
        /// at most once.
        /// </summary>
        private HashSet<TreeNode> branchesToChange;
        private ObservableCollection<string> priceIntervals;
        private Action closeAction;
        private RelayCommand<object> checkBoxSaveChangesCommand;
        private RelayCommand buttonSaveChangesCommand;
        /// <summary>
        /// Replaced by a new builder each time CreateNewTree rebuilds the tree.
        /// </summary>
        public TreeBuilder _treeBuilder;
        public TreeNode WholeTree {
            get { return _wholeTree; }
            set {
                if (object.Equals(_wholeTree, value)) return;
                _wholeTree = value;
                RaisePropertyChanged("WholeTree");
            }
        }
        public TreeNode ChosenBranch {
            get { return chosenBranch; }
            set {
                if (object.Equals(chosenBranch, value))
                    return;
                chosenBranch = value;
                RaisePropertyChanged("ChosenBranch");
            }
        }
        public HashSet<TreeNode> BranchesToChange {
            get { return branchesToChange; }
            set {
                if (object.Equals(branchesToChange, value)) return;

                branchesToChange = value;
                RaisePropertyChanged("BranchesToChange");
            }
        }
        public ObservableCollection<string> PriceIntervals {
            get { return priceIntervals; }
            set {
                if (object.Equals(priceIntervals, value))
                    return;
                priceIntervals = value;
                RaisePropertyChanged("PriceIntervals");
            }
        }
        public Action CloseAction {
            get { return closeAction; }
            set {
                if (object.Equals(closeAction, value)) return;

                closeAction = value;
                RaisePropertyChanged("CloseAction");
            }
        }
        public RelayCommand<object> CheckBoxSaveChangesCommand {
            get { return checkBoxSaveChangesCommand; }
            set {
                if (object.Equals(checkBoxSaveChangesCommand, value))
                    return;

                checkBoxSaveChangesCommand = value;
                RaisePropertyChanged("CheckBoxSaveChangesCommand");
            }
        }
        public RelayCommand ButtonSaveChangesCommand {
            get { return buttonSaveChangesCommand; }
            set {
                if (object.Equals(buttonSaveChangesCommand, value)) return;
                buttonSaveChangesCommand = value;
                RaisePropertyChanged("ButtonSaveChangesCommand");
            }
        }
        private readonly IRemoveBranch _removeService;
        private readonly IWindowManager _windowManager;
        private readonly IOnScreenCommunication onScreenCommunication;
        private readonly IBranchHandler _branchService;
        /// <summary>
        /// InitializeItem must run before AddPriceIntervalsToList, because the listing reads
        /// ChosenBranch, which InitializeItem sets.
        /// </summary>
        public FmKopiujCenyViewModel(CopyPriceVM copyPriceVM, Action action)
        {
            CheckBoxSaveChangesCommand = new RelayCommand<object>((o) => { SaveBranchChanges(o); }, false);
            ButtonSaveChangesCommand = new RelayCommand(() => { ButtonSaveChanges(); }, false);
            InitializeItem(copyPriceVM);
            _windowManager = copyPriceVM.WindowManager;
            _removeService = copyPriceVM.RemoveService;
            onScreenCommunication = copyPriceVM.Communication;
            _treeBuilder = copyPriceVM.TreeBuilder;
            _branchService = copyPriceVM.BranchService;
            CloseAction = action;
            AddPriceIntervalsToList();
        }
        private void InitializeItem(CopyPriceVM copyPriceVM)
        {
            BranchesToChange = new HashSet<TreeNode>();
            PriceIntervals = new ObservableCollection<string>();
            WholeTree = copyPriceVM.GeneralTree;
            ChosenBranch = copyPriceVM.ChosenBranch;
        }
        /// <summary>
        /// Toggles the ticked node: the first call adds it, a second call with the same node
        /// removes it. The command parameter is resolved to a TreeNode through
        /// LocalConverter.GetField.
        /// </summary>
        private void SaveBranchChanges(object o)
        {
            var tree = (TreeNode)LocalConverter.GetField(o);
            if (!BranchesToChange.Contains(tree))
            {
                BranchesToChange.Add(tree);
                return;
            }
            if (BranchesToChange.Contains(tree))
            {
                BranchesToChange.Remove(tree);
            }
        }
        /// <summary>
        /// RawObjects carries the chosen branch's intervals sorted by PriceFrom, and BaseObject is
        /// the target branch that receives copies of them.
        /// </summary>
        private AssaignToBranch CreateTypeAssignToBranch(TreeNode parentBranch)
        {
            var assaignToBranch = new AssaignToBranch() { MiddleText = "Przedział od: ", WindowManager = _windowManager, BranchType = Logic.Models.Enums.BranchType.PriceIntervals, Title = "Przypisz przedział cenowy" };
            assaignToBranch.RawObjects = GetPriceIntervals().ToArray();
            assaignToBranch.BaseObject = parentBranch;
            assaignToBranch.CopyPriceIntervals = true;
            return assaignToBranch;
        }
        /// <summary>
        /// The view model is built and driven in code here without being shown. Its
        /// SelectParentType call receives the model's own UniversalGroup.
        /// </summary>
        private void AddToBranchPriceIntevals(AssaignToBranch assaignToBranch)
        {
            var priceIntervalViewModel = new FmPrzypiszDoGaleziViewModel(assaignToBranch);
            priceIntervalViewModel.SelectParentType(priceIntervalViewModel.UniversalGroup);
        }
        private void SaveNewPriceIntervals(TreeNode parentBranch)
        {
            //Create type for assign to branch actions
            AssaignToBranch assaignToBranch = CreateTypeAssignToBranch(parentBranch);
            AddToBranchPriceIntevals(assaignToBranch);
        }
        /// <summary>
        /// Each interval is deleted by its ID through the remove service; the tree argument is not
        /// read.
        /// </summary>
        private void RemovePriceIntevals(IEnumerable<PriceIntervals> priceIntervals, TreeNode tree)
        {
            foreach (var priceInterval in priceIntervals)
            {
                _removeService.RemovePriceIntervalGroup(priceInterval.ID);
            }
        }
        /// <summary>
        /// Matches the exact runtime type PriceIntervals only, so subclasses of it are not picked
        /// up for removal.
        /// </summary>
        private IEnumerable<PriceIntervals> GetPriceIntervalsToRemoved(TreeNode branchesToChange)
        {
            return branchesToChange.Children.Where(w => w.GetType() == typeof(PriceIntervals)).Select(s => (s as PriceIntervals));
        }
        /// <summary>
        /// For each ticked branch, its existing intervals are deleted first and the chosen branch's
        /// intervals are copied in afterwards. Nodes are unticked before the set is cleared,
        /// because clearing first would leave nothing to untick. The tree is then reloaded so the
        /// view shows the stored state.
        /// </summary>
        private void ButtonSaveChanges()
        {
            if (BranchesToChange.Any())
            {
                if (MessageBox.Show("Czy na pewno chcesz skopiować przedziały cenowe? \n Istniejące przedziały grup docelowych zostaną nadpisane!", "Uwaga", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    foreach (var branchesToChange in BranchesToChange)
                    {
                        var priceIntervals = GetPriceIntervalsToRemoved(branchesToChange);
                        if (priceIntervals != null && priceIntervals.Any())
                        {
                            RemovePriceIntevals(priceIntervals, branchesToChange);
                        }
                        SaveNewPriceIntervals(branchesToChange);
                    }
                    ChangedSelection();
                    BranchesToChange.Clear();
                    GenerateTreeBranches();
                    onScreenCommunication.ConfirmOperation();
                }
            }
            else
            {
                // With nothing ticked, only a warning box is shown and nothing is saved; the
                // dialog result is ignored.
                MessageBox.Show("Nic nie zostało zaznaczone", "Uwaga", MessageBoxButtons.OKCancel);
            }
        }
        private void ChangedSelection()
        {
            foreach (var item in BranchesToChange)
            {
                item.IsSelected = false;
            }
        }
        /// <summary>
        /// Requires ChosenBranch to be non-null. Children with PriceFrom 50, 0 and 100 come back in
        /// the order 0, 50, 100.
        /// </summary>
        private List<PriceIntervals> GetPriceIntervals()
        {
            return ChosenBranch.Children.Where(x => x.GetType() == typeof(PriceIntervals)).Select(s => (s as PriceIntervals)).OrderBy(o=>o.PriceFrom).ToList();
        }
        private void AddPriceIntervalsToList()
        {
            var priceIntervals = GetPriceIntervals();
            if (priceIntervals.Any())
            {
                foreach (var interval in priceIntervals)
                {
                    // For an interval from 0 to 50 this adds the line "    Od 0 Do 50", with four
                    // leading spaces.
                    PriceIntervals.Add($"    Od {interval.PriceFrom} Do {interval.PriceTO}");
                }
            }
        }
        /// <summary>
        /// Assigning WholeTree raises a change notification, so the bound tree view switches to the
        /// new root.
        /// </summary>
        private void CreateNewTree(GroupedTreeBranches rawList)
        {
            _treeBuilder = new TreeBuilder(rawList);
            _treeBuilder.CreateTree();
            WholeTree = _treeBuilder.TreeNode;
        }
        public void GenerateTreeBranches()
        {
            GroupedTreeBranches rawList = _branchService.GetBranches();
            CreateNewTree(rawList);
        }
        private void InitializeTreeFilter(string s)
        {
            // Index starts as an empty string, so this exits only after Index has been set to
            // null.
            if (Index == null)
                return;
            // An empty or null search reloads the unfiltered tree from the branch service.
            if (string.IsNullOrEmpty(s))
            {
                GenerateTreeBranches();
                return;
            }
            var setTreeFilters = new Logic.Helpers.SetFiltersOnUI(_branchService);
            // SetFilters reads the branches afresh, so each search starts from the whole tree.
            CreateNewTree(setTreeFilters.SetFilters(s, WholeTree));
        }
    }
}
