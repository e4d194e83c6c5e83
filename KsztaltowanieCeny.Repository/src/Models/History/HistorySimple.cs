/*
 * Per-change summary row: the user, the ChangeID, the date and a Count of entries.
 */
using System;

namespace KsztaltowanieCeny.Repository.Models.History
{
    public class HistorySimple
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string ChangeID { get; set; }
        public DateTime Date { get; set; }
        public int Count { get; set; }
    }
}
