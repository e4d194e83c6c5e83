/*
 * Connects the dictionary manager to ZWSlowniki. It converts the four-level id tuple into a
 * DiscoutGroupPosition and passes it, with a position type, to save a new entry or remove one.
 * Failures while saving are logged through SaveException.
 */
using KsztaltowanieCeny.Repository.Abstract;
using KsztaltowanieCeny.Repository.Services;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using SelroTro.Zwrotnica;
using System;

namespace KsztaltowanieCeny.Logic.Zwrotnica
{
    internal class ZwrotnicaService
    {
        private readonly ZWSlowniki _source;
        private readonly IExceptionHandler _exHandler;

        public ZwrotnicaService()
        {
            _source = new ZWSlowniki();
            _exHandler = new SaveException();
        }

        /// <summary>
        /// Returns true only if the save call returns without throwing. Any exception is logged
        /// with the method name and a Polish description and turned into false.
        /// </summary>
        public bool AddNewDiscoutPositionToDictionary(object additonalData, SelroTro.Ogolne.Slowniki.Models.DictionaryPositionType positionType, Tuple<int, int, int, int> fullPosition)
        {
            bool result = false;
            try
            {
                var discoutGroupPosition = GetPosition(fullPosition);
                _source.SaveNewBasedOnParentValue(additonalData, positionType, discoutGroupPosition);                
                result = true;
            }
            catch (Exception ex)
            {
                _exHandler.SaveExceptionInDB(nameof(AddNewDiscoutPositionToDictionary), "Dodanie nowej pozycji do slownika", ex);
            }
            return result;
        }

        /// <summary>
        /// Unlike saving, removal has no try/catch, so exceptions reach the caller. The kind of
        /// removal depends on which ids are non-zero, with 0 meaning an unused level. Example: (1,
        /// 3, 0, 0) removes a SubGroup, (1, 0, 5, 0) a Rotation, (1, 3, 0, 7) and (1, 0, 5, 7) a
        /// price interval, and (1, 0, 0, 0) a DiscountGroup.
        /// </summary>
        public void RemoveDiscoutGroupPosition(Tuple<int,int,int,int> fullPosition)
        {           
            var position = GetPosition(fullPosition);

            //jezeli zaznaczona pozycja jest SubGroup
            if (position.SubGroupId > 0 && position.RotationId == 0 && position.PriceIntervalId == 0)
            {
                _source.RemoveDiscoutGroupFromDictionary(position, SelroTro.Ogolne.Slowniki.Models.DictionaryPositionType.SubGroup);
                return;
            }

            //Rotation
            if (position.SubGroupId == 0  && position.RotationId > 0 && position.PriceIntervalId == 0)
            {
                _source.RemoveDiscoutGroupFromDictionary(position, SelroTro.Ogolne.Slowniki.Models.DictionaryPositionType.Rotation);
                return;
            }

            //PRICEINTERVALS
            if ((position.SubGroupId == 0 && position.RotationId > 0) || (position.SubGroupId > 0  && position.RotationId == 0))
                if(position.PriceIntervalId > 0)
                {
                    _source.RemoveDiscoutGroupFromDictionary(position, SelroTro.Ogolne.Slowniki.Models.DictionaryPositionType.PriceIntervals);
                    return;
                }

            //REST
            _source.RemoveDiscoutGroupFromDictionary(position, SelroTro.Ogolne.Slowniki.Models.DictionaryPositionType.DiscountGroup);
        }

        /// <summary>
        /// Item1 to Item4 hold the discount group, subgroup, rotation and price interval ids in the
        /// order GetFullPosition builds them, even though the initializer lists them in a different
        /// order.
        /// </summary>
        private DiscoutGroupPosition GetPosition(Tuple<int,int,int,int> pos)
        {
            return new DiscoutGroupPosition()
            {
                DiscoutGroupId = pos.Item1,
                RotationId = pos.Item3,
                SubGroupId = pos.Item2,
                PriceIntervalId = pos.Item4
            }; 
        }
    }
}
