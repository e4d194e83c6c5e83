/*
 * Checks that a branch was chosen and whether new price ranges can be saved on a branch without
 * touching intervals already saved there.
 */
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Validation
{
    public static class OverallValidation
    {
        /// <summary>
        /// False only when all four branch ids are 0, meaning nothing at any level was chosen.
        /// </summary>
        public static bool CheckIfUserChoosedBranch(DiscountTreePositionDTO branch)
        {
            if (branch.DiscountGroup == 0 &&
                branch.PriceIntervals == 0 &&
                branch.Rotation == 0 &&
                branch.SubGroup == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        //sprawdzic czy zakres cen tych pozycji sie nie powtarza
        public static bool ValidateIfSaveIsPossible(
            IEnumerable<UniversalGroup> universalGroups, object[] rawObjects, List<int> alreadySavedOnBranch)
        {
            // Any null or empty input, including an empty list of saved ids, makes the save
            // impossible.
            if (rawObjects == null ||
                alreadySavedOnBranch == null ||
                !alreadySavedOnBranch.Any() ||
                universalGroups == null ||
                !universalGroups.Any())
                return false;

            var priceIntervals = TransformToPI(rawObjects, alreadySavedOnBranch);

            foreach (var item in universalGroups)
            {
                // Bounds are cast to int, which truncates decimals, and a reversed pair gives an
                // empty range. Example: group 10–20 against saved interval 15–30 fails because 15
                // lies in 10..20. A saved interval 5–30 around group 10–20 is caught by the second
                // check instead, since 10 lies in 5..30.
                var rangePrice = Enumerable.Range((int)item.PriceFrom, Math.Max(0, (int)item.PriceTo - (int)item.PriceFrom + 1));

                if (priceIntervals.Where(x =>
                    rangePrice.Contains((int)x.PriceFrom) ||
                    rangePrice.Contains((int)x.PriceTO)).Any())
                    return false;

                // The reverse direction catches a saved interval that encloses a group's
                // endpoints.
                foreach (var price in priceIntervals)
                {
                    rangePrice = Enumerable.Range((int)price.PriceFrom, Math.Max(0, (int)price.PriceTO - (int)price.PriceFrom + 1));

                    if (universalGroups.Where(x =>
                        rangePrice.Contains((int)x.PriceFrom) ||
                        rangePrice.Contains((int)x.PriceTo)).Any())
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The price intervals among rawObjects that are saved on the branch, whether rawObjects is
        /// a PriceIntervals array or an object[] that holds intervals.
        /// </summary>
        private static IEnumerable<PriceIntervals> TransformToPI(
            object[] rawObjects, List<int> alreadySavedOnBranch)
        {
            if (rawObjects != null)
            {
                // Elements of other types are dropped, and only intervals whose ID is in the saved
                // list are kept, sorted by PriceFrom.
                var tmp = rawObjects.OfType<PriceIntervals>()
                   .Where(w => alreadySavedOnBranch.Contains(w.ID));
                if (tmp != null)
                    return tmp.OrderBy(o => o.PriceFrom).Select(x => x);
            }

            return null;
        }
    }
}
