/*
 * Backs the main window. It asks BranchHandler for the branches, builds them into a tree with
 * TreeBuilder, places the saved articles on it, and exposes the result as Tree. Most commands open
 * a window through IWindowManager and then call LoadTree, so the tree is rebuilt from storage
 * after that window's call returns. Opening the history and generating prices do not reload. The
 * search filter rebuilds the tree from filtered branches. Every ShowTree replaces _treeBuilder, so
 * the commands always work with the builder of the tree currently shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Helpers;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Service.Branches;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Helpers.Facades;
using KsztaltowanieCeny.UI.Models;
using KsztaltowanieCeny.UI.Service;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using SelroTro.Zwrotnica;

namespace KsztaltowanieCeny.UI.ViewModel
{
    /// <summary>
    /// Main window: the tree of branches with their saved articles, its search, and the commands
    /// that open the dictionaries, the history and the dialogs for the selected branch.
    /// </summary>
    public class FmKsztaltowanieCenyViewModel : ViewModelBase
    {
        private TreeNode _tree;
        private string _searchFilter;
        /// <summary>
        /// This field is replaced on each ShowTree. FindSelectedBranch and the assign facades must
        /// get the builder that made the current Tree, or the selection will not be found.
        /// </summary>
        private TreeBuilder _treeBuilder;
        private readonly IWindowManager _windowManager;
        private readonly IBranchHandler _branchService;
        private readonly Utility _utility;
        /// <summary>
        /// The user id is read from settings once, in the constructor, and a later change of the
        /// setting is not seen here.
        /// </summary>
        private readonly int _userID;

        public TreeNode Tree
        {
            get { return _tree; }
            set
            {
                // When the same tree is assigned again, no notification is raised, so the view
                // does not rebind.
                if (Equals(_tree, value)) return;
                _tree = value;
                RaisePropertyChanged("Tree");
            }
        }

        public string SearchFilter
        {
            get { return _searchFilter; }
            set
            {
                // The comparison is ordinal, so setting identical text does not filter again, but
                // a change of case does.
                if (string.Equals(_searchFilter, value, StringComparison.Ordinal)) return;
                _searchFilter = value;
                RaisePropertyChanged("SearchFilter");
                // Every change of the text rebuilds the tree, filtered when there is text and full
                // when there is none.
                InitializeTreeFilter(_searchFilter);
            }
        }

        public RelayCommand OpenDiscountGroupsCommand { get; }
        public RelayCommand OpenSubGroupsCommand { get; }
        public RelayCommand OpenRotationsCommand { get; }
        public RelayCommand OpenPriceIntervalsCommand { get; }
        public RelayCommand OpenHistoryCommand { get; }
        public RelayCommand<object> AssignPriceIntervalCommand { get; }
        public RelayCommand AssignRotationCommand { get; }
        public RelayCommand AssignSubGroupCommand { get; }
        public RelayCommand CopyPriceIntervalsCommand { get; }
        public RelayCommand GeneratePricesCommand { get; }

        /// <summary>
        /// The services are assigned before the commands, and LoadTree runs last. This order is
        /// needed because OnSelectedBranch uses _treeBuilder, which exists only after the first
        /// ShowTree.
        /// </summary>
        public FmKsztaltowanieCenyViewModel(IWindowManager windowManager)
        {
            _windowManager = windowManager;
            _branchService = new BranchHandler();
            _utility = new Utility();
            _userID = Properties.Settings.Default.UserID;

            // The captions are built from the noun, so "grupę" gives "Dodaj grupę", "Edytuj grupę"
            // and "Usuń grupę".
            OpenDiscountGroupsCommand = new RelayCommand(() => OpenGroupDictionary(BranchType.DiscountGroup, "Grupy rabatowe", "grupę"));
            OpenSubGroupsCommand = new RelayCommand(() => OpenGroupDictionary(BranchType.SubGroup, "Podgrupy rabatowe", "podgrupę"));
            OpenRotationsCommand = new RelayCommand(() => { _windowManager.OpenWindowToManageRotations(); LoadTree(); });
            OpenPriceIntervalsCommand = new RelayCommand(OpenPriceIntervalsDictionary);
            // The history window does not change branches, so no reload follows it.
            OpenHistoryCommand = new RelayCommand(() => _windowManager.OpenHistoryWindow(new HistoryInitialization { WindowManager = _windowManager, HistoryService = new HistoryService(), PriceService = new PriceChangeService(), UserID = _userID }));
            // The price interval facade reads the branch from the tree item's panel it is given.
            AssignPriceIntervalCommand = new RelayCommand<object>(o => OpenAssignToBranch(new AssaignToBranchFacade().CreateAssaignToBranch_PriceInterval(_windowManager, _treeBuilder, o)));
            // Only one of the two casts can succeed, so the facade gets the node as a discount
            // group or as a subgroup, with the other argument null. A null returned by the facade
            // opens nothing.
            AssignRotationCommand = new RelayCommand(() => OnSelectedBranch(node => OpenAssignToBranch(new AssaignToBranchFacade().CreateAssaignToBranch_Rotation(_windowManager, _treeBuilder, node as DiscountGroup, node as SubGroup))));
            AssignSubGroupCommand = new RelayCommand(() => OnSelectedBranch(node => OpenAssignToBranch(new AssaignToBranchFacade().CreateAssaignToBranch_SubGroup(_windowManager, _treeBuilder, node as DiscountGroup))));
            CopyPriceIntervalsCommand = new RelayCommand(() => OnSelectedBranch(CopyPriceIntervals));
            GeneratePricesCommand = new RelayCommand(() => OnSelectedBranch(GeneratePrices));

            LoadTree();
        }

        /// <summary>
        /// A reload ignores SearchFilter, so after any dictionary or dialog the full tree is shown
        /// even if filter text remains.
        /// </summary>
        private void LoadTree()
        {
            ShowTree(_branchService.GetBranches());
        }

        /// <summary>
        /// Builds the tree from the branches and places the saved articles on it.
        /// </summary>
        private void ShowTree(GroupedTreeBranches branches)
        {
            // A new builder is made for each tree. The articles are placed before Tree is set, so
            // the bound view receives the finished tree in a single notification.
            _treeBuilder = new TreeBuilder(branches);
            _treeBuilder.CreateTree();
            _utility.AssignArticlesToTree(_treeBuilder.TreeNode, new ArticleGroupLogicService().GetAllPositions(), UIHelpers.HeadquarterID());
            Tree = _treeBuilder.TreeNode;
        }

        private void InitializeTreeFilter(string s)
        {
            // Null or empty text returns to the full tree read from storage.
            if (string.IsNullOrEmpty(s))
            {
                LoadTree();
                return;
            }

            // The filter starts from the tree now shown and uses the branch service. The branches
            // it returns are built into a new tree with articles.
            ShowTree(new SetFiltersOnUI(_branchService).SetFilters(s, Tree));
        }

        private void OpenGroupDictionary(BranchType branchType, string title, string group)
        {
            _windowManager.OpenGroupDictionary(new GroupManagementDictionary
            {
                Title = title,
                GroupNameButton = "Dodaj " + group,
                EditGroupNameButton = "Edytuj " + group,
                RemoveGroupNameButton = "Usuń " + group,
                BranchType = branchType,
                WindowManager = _windowManager,
                RemoveService = new RemoveBranchHandler(),
                DgService = new DiscountGroupLogicService(),
                SgService = new SubGroupLogicService(),
                DictionaryDiscoutGroupService = new DictionaryDiscoutGroupManager()
            });
            LoadTree();
        }

        /// <summary>
        /// The same service classes are created afresh for each opening, so the dictionary shares
        /// no state with the main tree.
        /// </summary>
        private void OpenPriceIntervalsDictionary()
        {
            _windowManager.OpenPriceIntervalsDictionary(new PriceIntervalsDictionary
            {
                PiService = new PriceIntervalsLogicService(),
                DgService = new DiscountGroupLogicService(),
                SgService = new SubGroupLogicService(),
                RotService = new RotationLogicService(),
                WindowManager = _windowManager,
                DictionaryDiscoutGroupService = new DictionaryDiscoutGroupManager()
            });
            LoadTree();
        }

        private void OpenAssignToBranch(AssaignToBranch assaignToBranch)
        {
            // A null argument means there is nothing to assign: no window opens and the tree is
            // not reloaded.
            if (assaignToBranch == null) return;
            _windowManager.OpenWindowAssaignTobranch(assaignToBranch);
            LoadTree();
        }

        /// <summary>
        /// Runs the action for the branch selected in the tree; with none selected nothing happens.
        /// </summary>
        private void OnSelectedBranch(Action<TreeNode> action)
        {
            // If the selected item is not a TreeNode, or nothing is selected, the cast gives null
            // and the action is skipped.
            var node = _treeBuilder.FindSelectedBranch(Tree) as TreeNode;
            if (node != null) action(node);
        }

        /// <summary>
        /// The copy window ticks branches of a tree of its own, without articles.
        /// </summary>
        private void CopyPriceIntervals(TreeNode node)
        {
            // A separate builder and tree are used, so ticking branches in the copy window leaves
            // the main tree untouched. ChosenBranch still points at the node from the main tree.
            var branches = new TreeBuilder(_branchService.GetBranches());
            branches.CreateTree();
            _windowManager.OpenCopyPriceIntervalsWindow(new CopyPriceVM
            {
                GeneralTree = branches.TreeNode,
                ChosenBranch = node,
                WindowManager = _windowManager,
                RemoveService = new RemoveBranchHandler(),
                Communication = new OnScreenCommunication(_windowManager),
                TreeBuilder = branches,
                BranchService = _branchService
            });
            LoadTree();
        }

        /// <summary>
        /// The articles under the branch's price intervals and general branch, each with the
        /// markup of the branch that holds it.
        /// </summary>
        private void GeneratePrices(TreeNode node)
        {
            var prices = new List<PriceDTO>();
            // Only direct children of the branch that are price intervals or the General holder
            // are read. Articles placed deeper, for example under a child subgroup, are not
            // included.
            foreach (var holder in node.Children.Where(w => w is PriceIntervals || w is General))
            {
                var ids = holder.Children.OfType<ArticleGroup>().Select(s => s.ArticleID).ToArray();
                foreach (var price in new ZWInne().GetArticleByID(ids, UIHelpers.HeadquarterID(), null))
                {
                    // Each price gets the markup of the holder it was found in. For example, an
                    // interval with DefaultValue 25 that holds articles 7 and 9 gives both of
                    // their prices Precent 25.
                    price.Precent = holder.DefaultValue;
                    prices.Add(price);
                }
            }

            // No reload follows the generator, because it changes prices and not branches.
            _windowManager.OpenPriceGeneratorWindow(new PriceGeneratorVM
            {
                UserID = _userID,
                Prices = prices,
                // The retail price itself is no base for a new one: the generator prices from the others.
                SalePrices = Enum.GetValues(typeof(PriceComboBox)).Cast<PriceComboBox>().Where(w => w != PriceComboBox.BaseSalesPrice).Select(s => new SalePrice { Id = (int)s, Name = s.ToString() }).ToList(),
                PriceService = new PriceChangeService(),
                HistoryService = new HistoryService(),
                OnScreenCommunication = new OnScreenCommunication(_windowManager)
            });
        }
    }
}
