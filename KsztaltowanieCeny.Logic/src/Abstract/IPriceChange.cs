/*
 * Contract for applying price changes described by a list of PriceGeneratorDictionary entries.
 */
using KsztaltowanieCeny.Logic.Models;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IPriceChange
    {
        void ChangePrice(List<PriceGeneratorDictionary> priceList);
    }
}
