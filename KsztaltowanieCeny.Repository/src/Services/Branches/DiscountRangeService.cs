/*
 * Stores each discount range as a DTO row. Id, MinValue and MaxValue have their own fields, and
 * Data holds the model's JSON, which is deserialized back on read. ConvertToDTO and ConvertFromDTO
 * are the only translation points, and every read and write goes through one DiscountRangeSource
 * created in the constructor. Filtering by discount group is done in memory after all rows are
 * fetched.
 */
using KsztaltowanieCeny.Repository.Models;
using SelroTro.MotoCls.Models.KsztaltowanieCeny;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using SelroTro.MotoDB.KsztaltowanieCeny.Services.Helpers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public class DiscountRangeService
    {

        private DiscountRangeSource _source;

        public DiscountRangeService()
        {
            _source = new DiscountRangeSource();
        }


        #region Conwersion
        /// <summary>
        /// DiscountGroup, PriceIntervals, Rotation and SubGroup have no DTO field of their own, so
        /// they are kept only inside Data. Minimum and Maximum are copied to separate fields as
        /// well.
        /// </summary>
        private DiscountRangeDTO ConvertToDTO(DiscountRange model)
        {
            return new DiscountRangeDTO
            {
                Id = model.Id,
                Data = Converters.ConverToJson(model),
                MaxValue = model.Maximum,
                MinValue = model.Minimum
            };
        }


        /// <summary>
        /// A null row gives null. Otherwise every value comes from the JSON in Data, except Id,
        /// which is overwritten with the row's Id. MinValue and MaxValue are not read back.
        /// </summary>
        private DiscountRange ConvertFromDTO(DiscountRangeDTO dto)
        {
            if (dto == null)
            {
                return null;
            }
            var temp = JsonConvert.DeserializeObject<DiscountRange>(dto.Data);
            temp.Id = dto.Id;
            return temp;
        }

        #endregion


        public void CreateNew(DiscountRange position)
        {
            _source.CreateNew(ConvertToDTO(position));
        }

        public void EditPosition(DiscountRange position)
        {
            _source.EditPosition(ConvertToDTO(position));
        }

        /// <summary>
        /// The dictionary position is passed to the source as the lookup key. A null result from
        /// the source comes back as null.
        /// </summary>
        public DiscountRange GetPosition(SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit.DiscoutGroupPosition position)
        {
            return ConvertFromDTO(_source.GetPosition(position));
        }

        /// <summary>
        /// Reads every row, deserializes it and keeps only the matching group. For example, rows in
        /// groups 3, 5 and 3 with id 3 return two ranges, in source order.
        /// </summary>
        public DiscountRange[] GetDiscountRanges(int id)
        {
            DiscountRange model;
            var res = new List<DiscountRange>();
            foreach (var item in _source.GetAllPositions())
            {
                model = ConvertFromDTO(item);
                if (model.DiscountGroup == id)
                    res.Add(model);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Returns every row converted, with no filtering, in the order the source gives.
        /// </summary>
        public DiscountRange[] GetAllPositions()
        {
            return _source.GetAllPositions().Select(x => ConvertFromDTO(x)).ToArray();
        }

        public void RemovePosition(int id)
        {
            _source.RemovePosition(id);
        }



    }
}
