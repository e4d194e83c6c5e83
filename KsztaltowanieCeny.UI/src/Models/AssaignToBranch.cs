using System.Collections.Generic;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Helpers;

namespace KsztaltowanieCeny.UI.Models
{
    /// <summary>
    /// Plain holder passed to the assign window, with no defaults beyond the language's. Strings,
    /// arrays, lists and objects start null, CopyPriceIntervals starts false, and BranchType starts
    /// at its enum's zero value.
    /// </summary>
    public class AssaignToBranch
    {
        /// <summary>
        /// Tytuł okna
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Info co parowanie zrobi
        /// </summary>
        public string MiddleText { get; set; }
        /// <summary>
        /// Base object to assaign z flgą dl aspecjanych wypadków
        /// </summary>
        public object[] RawObjects { get; set; }
        /// <summary>
        /// Base object to assaign z flgą dl aspecjanych wypadków
        /// </summary>
        public object BaseObject { get; set; }
        /// <summary>
        /// CIąg bazowy indexów - używany tylko w wypadkach gdzie można kilka sparować
        /// </summary>
        public List<int> AlreadySavedOnBranch { get; set; }
        /// <summary>
        /// okresla czy to dwustrona czy jednostranna relacja
        /// </summary>
        public BranchType BranchType { get; set; }
        /// <summary>
        /// Zarządca okien
        /// </summary>
        public IWindowManager WindowManager { get; set; }
        /// <summary>
        /// Jeśli przeciągasz coś na zakładke "Cennik szczegółowy" element generalny
        /// Wtedy można zaznienczyć CheckBoxem Przeniesc Ceny
        /// </summary>
        public bool CopyPriceIntervals { get; set; }
    }
}
