/*
 * Persists price intervals as rows whose data column holds the PriceIntervals model serialized
 * with Json.NET. The row id and last_modified are kept in their own columns. Writes serialize the
 * model and stamp the current local time. Reads fetch every row from one PriceIntervalSource and
 * pass each through ConvertToPriceIntervals. That method wraps brace-less JSON, fills ID and
 * LastModified from the row, and logs a parse failure through the exception handler before
 * returning null. Both filtered reads, by subgroup and by discount group, run in memory over the
 * full row set.
 */
using AutoMapper;
using KsztaltowanieCeny.Repository.Abstract;
using KsztaltowanieCeny.Repository.Models;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class PriceIntervalsService : IBranch<PriceIntervals>
    {
        private PriceIntervalSource _service;
        /// <summary>
        /// A SaveException, which writes the log entry on a background task, so reporting a bad row
        /// does not block the read loop.
        /// </summary>
        private readonly IExceptionHandler _exceptionService;
        public PriceIntervalsService()
        {
            _service = new PriceIntervalSource();
            _exceptionService = new SaveException();
        }

        /// <summary>
        /// The DTO id is left unset here. The model's own ID and LastModified still end up inside
        /// the serialized data.
        /// </summary>
        public void CreateNew(PriceIntervals position)
        {
            var pr = new SelroTro.MotoCls.Models.KsztaltowanieCeny.PrzedzialCenowyDTO 
            {
                data = JsonConvert.SerializeObject(position),
                last_modified = DateTime.Now
            };
            _service.CreateNew(pr);

        }

        /// <summary>
        /// The row key comes from position.ID. last_modified is always set to the current time,
        /// whatever position.LastModified holds.
        /// </summary>
        public void EditPosition(PriceIntervals position)
        {
            var temp = new SelroTro.MotoCls.Models.KsztaltowanieCeny.PrzedzialCenowyDTO
            {
                przedzial_cenowy_id = position.ID,
                data = JsonConvert.SerializeObject(position),
                last_modified = DateTime.Now
            };
            
            _service.EditPosition(temp);
        }

        /// <summary>
        /// errItem keeps the current row so the catch block can name its data and id. A failing row
        /// is logged and left out, and the loop goes on with the next row.
        /// </summary>
        public PriceIntervals[] GetAllPositions()
        {
            PriceIntervals res;
            SelroTro.MotoCls.Models.KsztaltowanieCeny.PrzedzialCenowyDTO errItem = null;
            List<PriceIntervals> result = new List<PriceIntervals>();
            foreach (var item in _service.GetAllPositions())
            {
                errItem = item;
                try
                {
                    res = ConvertToPriceIntervals(item);
                    if (res == null) continue;
                    // An empty row comes back from ConvertToPriceIntervals with ID 0, so the row
                    // key is set here as well.
                    res.ID = item.przedzial_cenowy_id;
                    result.Add(res);
                }
                catch (Exception ex)
                {
                    _exceptionService.SaveExceptionInDB("GetAllPositions", 
                        string.Format("Metoda zwracająca wszystkie pozycje typu {0}, blad w {1}, przedzial_cenowy, {2}",
                        nameof(PriceIntervals), errItem.data, errItem.przedzial_cenowy_id), ex);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// The intervals attached to the subgroup with the given id.
        /// </summary>
        public PriceIntervals[] GetAllPositions(int id)
        {
            PriceIntervals res;
            List<PriceIntervals> result = new List<PriceIntervals>();
            foreach (var item in _service.GetAllPositions())
            {
                // Unlike the parameterless overload, this loop has no try/catch and does not copy
                // the row id again. An empty-data row becomes a default object with ID 0 and
                // SubGroup 0, so it is returned only when id is 0.
                res = ConvertToPriceIntervals(item);
                if (res != null && res.SubGroup == id)
                    result.Add(res);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Empty or null data gives a new default object, not null. Only a JSON parse failure gives
        /// null.
        /// </summary>
        private PriceIntervals ConvertToPriceIntervals(SelroTro.MotoCls.Models.KsztaltowanieCeny.PrzedzialCenowyDTO item)
        {
            if (string.IsNullOrEmpty(item.data))
            {
                return new PriceIntervals();
            }
            else
            {
                try
                {
                    // Wraps bare member text in braces. For example, "ID":5,"SubGroup":2 becomes
                    // {"ID":5,"SubGroup":2}. The change is written back into item.data, so later
                    // log messages show the wrapped text.
                    if (!item.data.StartsWith("{"))
                    {
                        item.data = "{" + item.data + "}";
                    }
                    var res = JsonConvert.DeserializeObject<PriceIntervals>(item.data);
                    // The row's key and timestamp override any ID or LastModified stored inside
                    // the JSON.
                    res.ID = item.przedzial_cenowy_id;
                    res.LastModified = item.last_modified;
                    return res;
                }
                catch (Exception ex)
                {
                    _exceptionService.SaveExceptionInDB("ConvertToPriceIntervals", "Metoda deserializujaca JSON typu PriceIntervals obiekt " + item.data, ex);
                    // A row that cannot be parsed gives null, and the callers skip it.
                    return null;
                }
            }
        }

        /// <summary>
        /// The ids go to the source unchanged. Nothing is converted or checked here.
        /// </summary>
        public void RemovePositions(int[] ids)
        {
            _service.RemovePositions(ids);
        }

        /// <summary>
        /// Filters in memory after reading every row, and empty fallback objects only match group
        /// 0; rows that cannot be parsed are skipped.
        /// </summary>
        public PriceIntervals[] GetPositionsByDiscountGroup(int discountGroup)
        {
            PriceIntervals res;
            List<PriceIntervals> result = new List<PriceIntervals>();
            foreach (var item in _service.GetAllPositions())
            {
                res = ConvertToPriceIntervals(item);
                // Rows with no data pass as a default object whose DiscoutGroup is 0. For example,
                // rows in groups 1, 2 and 1 with discountGroup 1 give two intervals, each with the
                // ID and LastModified of its row.
                if (res != null && res.DiscoutGroup == discountGroup)
                    result.Add(res);
            }
            return result.ToArray();
        }
    }
}
