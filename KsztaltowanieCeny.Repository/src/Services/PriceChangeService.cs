/*
 * Sends new prices and price reverts to PriceChangeSource. ChangePrice builds one
 * GenerowanieCenyDTO per input entry, carrying only NewDetal, Prefix and Index. OldDetal,
 * Percentage and SalesPrice are not sent. Both revert overloads pass change identifiers to the
 * source; the string overload first deserializes a JSON dictionary of int keys and string values.
 */
using Newtonsoft.Json;
using KsztaltowanieCeny.Repository.Models;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using AutoMapper;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Repository.Services
{
    public class PriceChangeService
    {
        private readonly PriceChangeSource _service;
        public PriceChangeService()
        {
            _service = new PriceChangeSource();
        }


        public void ChangePrice(PriceGeneratorDictionary[] priceList)
        {
            var preparedList = new List<SelroTro.MotoCls.Models.KsztaltowanieCeny.GenerowanieCenyDTO>();
            // A null priceList throws when enumerated. An empty one still calls the source, with
            // an empty array.
            foreach (var item in priceList)
            {
                preparedList.Add(new SelroTro.MotoCls.Models.KsztaltowanieCeny.GenerowanieCenyDTO 
                {
                    podstawowa_cena_zbytu = item.NewDetal,
                    prefiks = item.Prefix,
                    indeks = item.Index
                });
            }
            _service.ChangePrice(preparedList.ToArray());
        }

        /// <summary>
        /// Cofnięcie zmian cen
        /// </summary>
        /// <param name="changesIDs"></param>
        public void ReverPriceChange(IEnumerable<string> changesIDs)
        {
            _service.ReverPriceChange(changesIDs);
        }

        /// <summary>
        /// Cofnięcie zmian cen z dictionary
        /// </summary>
        /// <param name="dictionaryChanges"></param>
        public void ReverPriceChange(string dictionaryChanges)
        {
            // The text must be a JSON object with integer keys. For example, {"5":"a"} becomes a
            // dictionary with key 5 and value "a".
            _service.ReverPriceChange(JsonConvert.DeserializeObject<Dictionary<int, string>>(dictionaryChanges));
        }




    }
}
