/*
 * Forwards price changes and their reversal to ZWInne. Changes are copied field by field into
 * repository models, and reversals go either by change ids or as a JSON map.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Zwrotnica;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Service
{
    public class PriceChangeService : IPriceChange, IRevertPrice
    {
        private readonly ZWInne _service;

        public PriceChangeService()
        {
            _service = new ZWInne();
        }

        public void ChangePrice(List<PriceGeneratorDictionary> priceList)
        {
            List<KsztaltowanieCeny.Repository.Models.PriceGeneratorDictionary> repoObjs =
                new List<KsztaltowanieCeny.Repository.Models.PriceGeneratorDictionary>();

            // Only Index, NewDetal, OldDetal, Prefix and SalesPrice are copied, and no other field
            // of the logic model is sent. An empty list still results in one call with an empty
            // array.
            foreach (var item in priceList)
                repoObjs.Add(new KsztaltowanieCeny.Repository.Models.PriceGeneratorDictionary()
                {
                    Index = item.Index,
                    NewDetal = item.NewDetal,
                    OldDetal = item.OldDetal,
                    Prefix = item.Prefix,
                    SalesPrice = item.SalesPrice
                });           

                _service.ChangePrice(repoObjs.ToArray());
        }

        public void ReverPriceChange(IEnumerable<string> changesIDs)
        {
            _service.ReverPriceChange(changesIDs);
        }

        /// <summary>
        /// Json.NET writes the dictionary as a JSON object keyed by the int keys as strings, so {1:
        /// "a"} becomes {"1":"a"}.
        /// </summary>
        public void ReverPriceChange(IDictionary<int, string> changes)
        {
            _service.ReverPriceChange(JsonConvert.SerializeObject(changes));
        }
    }
}
