/*
 * Subgroups whose SubGroupParent equals the given discount group id; when none match, the result
 * is an empty array.
 */
using System.Linq;
using KsztaltowanieCeny.Repository.Models;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class SubGroupService
    {
        public SubGroup[] GetPositionsByDiscountGroup(int discountGroup)
        {
            return GetAllPositions().Where(w => w.SubGroupParent == discountGroup).ToArray();
        }
    }
}
