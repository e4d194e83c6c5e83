using System.Linq;
using KsztaltowanieCeny.Repository.Models;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class RotationService
    {
        /// <summary>
        /// Rotations attached straight to the given discount group.
        /// </summary>
        public Rotation[] GetPositionsByDiscountGroup(int discountGroup)
        {
            return GetAllPositions().Where(w => w.Parent == discountGroup).ToArray();
        }
    }
}
