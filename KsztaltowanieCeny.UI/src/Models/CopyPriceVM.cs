using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.UI.Helpers;

namespace KsztaltowanieCeny.UI.Models
{
    /// <summary>
    /// Holds the whole tree, the chosen branch and the services a copy-price window uses. The
    /// members keep their underscore names even though they are public properties. Each stays null
    /// until the caller sets it.
    /// </summary>
    public class CopyPriceVM
    {
        /// <summary>
        /// Caloksztalt drzewa
        /// </summary>
        public TreeNode GeneralTree { get; set; }
        /// <summary>
        /// Wybrana do skopiowania gałąz
        /// </summary>
        public TreeNode ChosenBranch { get; set; }

        /// <summary>
        /// Typ zarzadcy okien
        /// </summary>
        public Helpers.IWindowManager WindowManager { get; set; }
        /// <summary>
        /// Usuwanie serwis
        /// </summary>
        public IRemoveBranch RemoveService { get; set; }
        /// <summary>
        /// Komunikacja
        /// </summary>
        public IOnScreenCommunication Communication { get; set; }
        /// <summary>
        /// Budowanie drzewa
        /// </summary>
        public TreeBuilder TreeBuilder { get; set; }
        /// <summary>
        /// Repozutpor czy to dyskontowa/podsgrupa do edycji
        /// </summary>
        public IBranchHandler BranchService { get; set; }
    }
}
