using System.Linq;
using KsztaltowanieCeny.Repository.Models;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class PriceIntervalsService
    {
        /// <summary>
        /// Intervals attached to no discount group, subgroup or rotation.
        /// </summary>
        public PriceIntervals[] GetParentPosition()
        {
            return GetAllPositions().Where(w => w.DiscoutGroup == 0 && w.SubGroup == 0 && w.Rotation == 0).ToArray();
        }
    }
}
