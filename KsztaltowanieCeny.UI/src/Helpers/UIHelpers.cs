/*
 * Static lookups for the UI: the headquarters warehouse number and the list of prefix keys.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Service;
using SelroTro.ObiektyDanych;
using System;
using System.Linq;
using System.Windows;

namespace KsztaltowanieCeny.UI.Helpers
{
    public static class UIHelpers
    {
        public static int HeadquarterID()
        {
            try
            {
                // Takes the first warehouse whose GlownyDlaFilii is "T" among those returned for
                // DajIdCentrali(false). If none matches, FirstOrDefault gives null, reading
                // NrMagazynu throws, and the catch returns -1.
                return CLMagazyn.ZwrocMagazyny(CLListaFilii.DajIdCentrali(false)).Where(s => s.GlownyDlaFilii == "T").FirstOrDefault().NrMagazynu;
            }
            catch (Exception e)
            {
                IUIExceptionHandler exceptionService = new UIExceptionHandler();
                exceptionService.SaveExceptionInDB("HeadquarterID", $"Pobieranie filii glownej.", e);

                // Every failure yields -1 here, after the exception is saved.
                return -1;
            }
        }

        public static string[] ListOfPrefixes()
        {
            // Keeps only the keys, in the order ZwrocPrefiksy yields them.
            return Prefiksy.ZwrocPrefiksy().Select(s => s.Key).ToArray();
        }
    }
}
