/*
 * Flat record of a single value change on an article: who made it, when, the old and new amounts,
 * the change id and a display name.
 */
using System;

namespace KsztaltowanieCeny.Logic.Models.History
{
    public class HistoryBase
    {
        #region Constructors
        public HistoryBase()
        {
        }
        #endregion
        #region Properties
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
        /// <summary>
        /// Joins the parts with single spaces and turns null parts into empty text, so Prefix "A",
        /// Index "12" and Name null give "A 12 ".
        /// </summary>
        public string FullName { get { return Prefix + " " + Index + " " + Name; } }
        #endregion
    }
}
