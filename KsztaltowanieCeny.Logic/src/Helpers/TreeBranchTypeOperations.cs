/*
 * Looks up a price interval by group ID in an untyped array.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Helpers
{
    public static class TreeBranchTypeOperations
    {
        
        public static PriceIntervals GetPriceIntervalFromRawObjectBasedOnUniversalGroup(object[] rawObject, UniversalGroup ug)
        {
            // Succeeds only if the array was created as a PriceIntervals array; any other object[]
            // yields null, as does an unmatched ID.
            var priceIntervals = rawObject as PriceIntervals[];
            if(priceIntervals != null)
            {
                return priceIntervals?.Where(w => w.ID == ug.ID).FirstOrDefault();
            }
            else
            {
                return null;
            }
            
           
        }

      
        
    }
}
