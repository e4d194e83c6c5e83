/*
 * Removes tree branches of each kind through ZWInne, one id at a time for the group levels and a
 * list of ids for article groups.
 */
using KsztaltowanieCeny.Logic.Abstract;
using SelroTro.Zwrotnica;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Service
{
    public class RemoveBranchHandler : IRemoveBranch
    {
        private readonly ZWInne _zw;
        public RemoveBranchHandler()
        {
            _zw = new ZWInne();
        }

        /// <summary>
        /// Each single-id method wraps its id in a one-element array, because the ZWInne calls take
        /// arrays.
        /// </summary>
        public void RemoveSubgroup(int id)
        {
            _zw.RemoveSubgroupPositions(new[] { id });
        }

        public void RemoveDiscountGroup(int id)
        {
            _zw.RemoveDiscountGroupPositions(new[] { id });
        }

        public void RemoveRotationGroup(int id)
        {
            _zw.RemoveRotationPositions(new[] { id });
        }

        public void RemovePriceIntervalGroup(int id)
        {
            _zw.RemovePriceIntervalsPositions(new[] { id });
        }

        /// <summary>
        /// A null list throws before ZWInne is called.
        /// </summary>
        public void RemoveArticleGroup(List<int> id)
        {
            _zw.RemoveArticleGroupPositions(id.ToArray());
        }
    }
}
