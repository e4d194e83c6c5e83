/*
 * Summary row for history: the user, a change id, a date, a count supplied by whoever fills it,
 * and a selection flag.
 */
using System;

namespace KsztaltowanieCeny.Logic.Models.History
{
    public class HistorySimple
    {
        #region Constructors

        public HistorySimple()
        {
            
        }
        #endregion
        #region Properties
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string ChangeID { get; set; }
        public DateTime Date { get; set; }
        public int Count { get; set; }
        public bool IsSelected { get; set; }

        #endregion
    }
}
