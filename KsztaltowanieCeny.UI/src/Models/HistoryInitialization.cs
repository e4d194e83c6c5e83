/*
 * Property bag grouping a window manager, a history service, a price-revert service, a user ID and
 * a change ID; it has no logic of its own.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.UI.Helpers;

namespace KsztaltowanieCeny.UI.Models
{
    public class HistoryInitialization
    {
        public IWindowManager WindowManager { get; set; }
        public IHistoryService HistoryService { get; set; }
        public IRevertPrice PriceService { get; set; }
        public int UserID { get; set; }
        public string ChangeID { get; set; }
    }
}
