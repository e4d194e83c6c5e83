/*
 * One price-change history entry for an article, identified by index and prefix. It holds the old
 * and new value, the time, the acting user and the ChangeID that groups entries from one
 * operation. IsSelected is a plain flag.
 */
using System;

namespace KsztaltowanieCeny.Repository.Models.History
{
    public class HistoryBase
    {
        public int ID { get; set; }
        public DateTime DateTime { get; set; }
        public string Index { get; set; }
        public string Prefix { get; set; }
        public string Name { get; set; }
        public decimal OldValue { get; set; }
        public decimal NewValue { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string ChangeID { get; set; }
        public int ArticleID { get; set; }
        public bool IsSelected { get; set; }
    }
}
