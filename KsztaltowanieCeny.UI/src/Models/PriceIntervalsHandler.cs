/*
 * Carries one price interval together with the Mode and BranchType it is handled under, the full
 * collection of price intervals, and the on-screen communication service; data only.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using System.Collections.Generic;

namespace KsztaltowanieCeny.UI.Models
{
    public class PriceIntervalsHandler
    {
        public PriceIntervals PriceInterval { get; set; }
        public Mode Mode { get; set; }
        public BranchType BranchType { get; set; }
        public IEnumerable<PriceIntervals> AllPriceInterval { get; set; }
        public IOnScreenCommunication OnScreenCommunication { get; set; }
    }
}
