/*
 * Date range for filtering history; both bounds default to DateTime.MinValue until they are set.
 */
using System;

namespace KsztaltowanieCeny.Logic.Models.History
{
    public class HistoryFilters
    {
        #region Constructors
        public HistoryFilters()
        {
        }
        #endregion
        #region Properties
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        #endregion
    }
}
