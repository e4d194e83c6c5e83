/*
 * Plain row that pairs an article's ArtID, ArtIdOrg, Prefix and Index with the OldDetal and
 * NewDetal amounts, SalesPrice and Percentage.
 */
using System;


namespace KsztaltowanieCeny.Logic.Models
{
   public class PriceGeneratorDictionary
   {
		public int ArtID { get; set; }
		public int ArtIdOrg { get; set; }
		public string Index { get; set; }
		public string Prefix { get; set; }
      public decimal OldDetal { get; set; }
      public decimal NewDetal { get; set; }
      public decimal SalesPrice { get; set; }
      public decimal Percentage { get; set; }
      /// <summary>
      /// Concatenates with no separator, unlike HistoryBase.FullName: "AB" and "123" give "AB123".
      /// </summary>
      public string Prefix_Index { get { return Prefix + Index; } }

      #region Constructors
      public PriceGeneratorDictionary()
      {
            
      }
      #endregion
    }
}
