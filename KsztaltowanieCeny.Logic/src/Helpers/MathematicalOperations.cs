/*
 * Computes new retail prices for pricing rows by picking a markup percentage from the price
 * interval that matches each article's discount group, subgroup and rotation, then applying it to
 * the base price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using AutoMapper;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;


namespace KsztaltowanieCeny.Logic.Helpers
{
    public static class MathematicalOperations
    {
        /// <summary>
        /// Returns basePrice raised by percent, rounded to cents with halves away from zero; for
        /// 200 and 15 that is 115*200/100 = 230.00. A zero base or zero percent returns salePrice
        /// unchanged.
        /// </summary>
        public static decimal CountPercent(decimal basePrice, decimal percent, decimal salePrice)
        {
            if (basePrice == 0 || percent == 0)
            {
                return salePrice;
            }
            
            return Math.Round((((percent + 100) * basePrice) / 100), 2, MidpointRounding.AwayFromZero);
        }

        static object lockMe = new object();
        /// <summary>
        /// Rows without an article group are dropped from the result; pi and ag must not be null.
        /// The chosen percentage is written back onto the source row.
        /// </summary>
        public static List<PriceGeneratorDictionary> RecalculatePrices(PobieraczkaKsztaltowanieCenyBase[] source, List<PriceIntervals> pi, List<GrupaArtykulDTO> ag, IUIExceptionHandler exceptionHandler)
        {
            var res = new List<PriceGeneratorDictionary>();
            if (source == null || !source.Any() || !pi.Any() || !ag.Any())
            {
                return res;
            }

            foreach (var el in source)
            {
                var temp = Mapper.Map<PobieraczkaKsztaltowanieCenyBase, PriceGeneratorDictionary>(el);

                var actualAg = ag.FirstOrDefault(w => w.ArticleID == el.ArticleId);
                if (actualAg != null)
                {
                    foreach (var pr in pi.Where(w => w != null && w.DiscoutGroup == actualAg.DiscountGroup && w.SubGroup == actualAg.SubGroup && w.Rotation == actualAg.Rotation).ToList())
                    {
                        // Intervals are half-open and the first match wins, so a price of 100 with
                        // ranges 0–100 and 100–500 falls into the second; with no match the row
                        // keeps its own Percentage.
                        if (pr.PriceFrom <= el.BasePrice && el.BasePrice < pr.PriceTO)
                        {
                            el.Percentage = pr.DefaultValue;
                            break;
                        }
                    }

                    temp.NewDetal = MathematicalOperations.CountPercent(el.BasePrice, el.Percentage, el.SalesPrice);

                    res.Add(temp);
                }
            }

            return res;
        }
    }
}
