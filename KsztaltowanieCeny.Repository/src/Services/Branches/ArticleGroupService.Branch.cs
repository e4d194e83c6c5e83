/*
 * Picks positions from GetAllPositions by their DiscountGroup id, and each call reads the whole
 * list again before filtering.
 */
using System.Linq;
using KsztaltowanieCeny.Repository.Models;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class ArticleGroupService
    {
        /// <summary>
        /// Positions attached to no discount group.
        /// </summary>
        public ArticleGroup[] GetParentPosition()
        {
            // The id 0 stands for no discount group.
            return GetAllPositions().Where(w => w.DiscountGroup == 0).ToArray();
        }

        /// <summary>
        /// Positions of the given group; when no position matches, the result is an empty array.
        /// </summary>
        public ArticleGroup[] GetPositionsByDiscountGroup(int discountGroup)
        {
            return GetAllPositions().Where(w => w.DiscountGroup == discountGroup).ToArray();
        }
    }
}
