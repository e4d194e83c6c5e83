/*
 * Bundles the branch services for price intervals, discount groups, subgroups and rotations with a
 * window manager and the discount-group dictionary manager, so these dependencies can be passed
 * together as one object. It holds no logic.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Abstract.DictionaryDiscoutGroup;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.UI.Helpers;

namespace KsztaltowanieCeny.UI.Models
{
    public class PriceIntervalsDictionary
    {
        public IBranch<PriceIntervals> PiService { get; set; }
        public IBranch<DiscountGroup> DgService { get; set; }
        public IBranch<SubGroup> SgService { get; set; }
        public IBranch<Rotation> RotService { get; set; }
        public IWindowManager WindowManager { get; set; }
        public IDictionaryDiscoutGroupManager DictionaryDiscoutGroupService { get; set; }
    }
}
