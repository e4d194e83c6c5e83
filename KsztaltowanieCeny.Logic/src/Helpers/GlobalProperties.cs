/*
 * Holds two process-wide static string values, fetches the article rotation list anew on each
 * call, and resets both values together.
 */
using System;

using SelroTro.Zwrotnica;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;

namespace KsztaltowanieCeny.Logic.Helpers
{
    public static class GlobalProperties
    {
        public static string SelectedBranchArticles { get; set; }
        public static string TreeArticles { get; set; }

        public static string[] GetAllArticlesRotations()
        {
            return new ZWInne().ListOfArticlesRotations();
        }

        /// <summary>
        /// Nulls both values, then forces a blocking full garbage collection.
        /// </summary>
        public static void ClearAllProperties()
        {
            SelectedBranchArticles = null;
            TreeArticles = null;
            GC.Collect();
        }
    }
}
