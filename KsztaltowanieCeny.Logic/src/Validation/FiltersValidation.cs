/*
 * Simple checks on filter input: price range, date order, and whether a filter has neither index
 * nor prefix.
 */
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Validation
{
    public class FiltersValidation
    {
        /// <summary>
        /// Equal bounds pass, while a negative bound or a from value above to fails.
        /// </summary>
        public bool IsFilterValid(FiltersDTO filter)
        {

            if (filter.PriceFrom > filter.PriceTo)
                return false;

            if (filter.PriceFrom < 0 || filter.PriceTo < 0)
                return false;

            return true;
        }

        public bool IsDateOk(DateTime from, DateTime To)
        {
            if (from > To)
                return false;

            return true;
        }

        /// <summary>
        /// True only when both Index and Prefix are null or empty.
        /// </summary>
        public bool CanExecuteLong(FiltersDTO f)
        {
            if (string.IsNullOrEmpty(f.Index) && string.IsNullOrEmpty(f.Prefix))
                return true;

            return false;
        }
    }
}
