/*
 * Contract for reverting price changes, either by a set of change IDs or by a dictionary from int
 * keys to string values.
 */
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IRevertPrice
    {
        void ReverPriceChange(IEnumerable<string> changesIDs);

        void ReverPriceChange(IDictionary<int, string> changes);
    }
}
