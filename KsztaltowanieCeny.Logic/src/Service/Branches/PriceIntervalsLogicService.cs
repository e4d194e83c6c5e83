/*
 * Bridges price intervals between the logic model and Repository.Models.PriceIntervals for
 * IBranch<PriceIntervals>, sending every call through one ZWInne instance created by the
 * constructor. Writes map logic objects to repository objects first, and reads map the returned
 * repository arrays back element by element. Besides the usual list methods, it lists intervals by
 * discount group and forwards that id straight to ZWInne.
 */
using System;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.Logic.Service.Branches
{
    public class PriceIntervalsLogicService : IBranch<PriceIntervals>
    {

        readonly SelroTro.Zwrotnica.ZWInne _priceIntervalsService;

        public PriceIntervalsLogicService()
        {
            _priceIntervalsService = new SelroTro.Zwrotnica.ZWInne();
        }

        public void CreateNew(PriceIntervals position)
        {
            // ZWInne receives the repository model, so the AutoMapper map from PriceIntervals to
            // Repository.Models.PriceIntervals must be registered before this runs.
            _priceIntervalsService.CreateNew(AutoMapper.Mapper.Map<PriceIntervals, Repository.Models.PriceIntervals>(position));
        }

        public void EditPosition(PriceIntervals position)
        {
            _priceIntervalsService.EditPosition(AutoMapper.Mapper.Map<PriceIntervals, Repository.Models.PriceIntervals>(position));
        }

        public PriceIntervals[] GetAllPositions()
        {
            return AutoMapper.Mapper.Map<Repository.Models.PriceIntervals[], PriceIntervals[]> (_priceIntervalsService.GetAllPriceIntervalsPositions());
        }

        public PriceIntervals[] GetAllPositions(int idOfParent)
        {
            return AutoMapper.Mapper.Map<Repository.Models.PriceIntervals[], PriceIntervals[]>(_priceIntervalsService.GetAllPriceIntervalsPositions(idOfParent));
        }

        public PriceIntervals[] GetParentPosition()
        {
            return AutoMapper.Mapper.Map<Repository.Models.PriceIntervals[], PriceIntervals[]>(_priceIntervalsService.GetParentPriceIntervalsPosition());
        }

        public void RemovePosition(int[] id)
        {
            // The id array goes to ZWInne as given; nothing here filters null, empty or repeated
            // ids.
            _priceIntervalsService.RemovePriceIntervalsPositions(id);
        }

        #region equal to interface

        public PriceIntervals GetPositionById(int parameter)
        {
            throw new NotImplementedException();
        }

        public PriceIntervals GetPositionByName(string name)
        {
            throw new NotImplementedException();
        }
        #endregion

        public PriceIntervals[] GetPositionsByDiscountGroup(int discountGroup)
        {
            // For example, discountGroup 3 is passed on as 3, and each repository interval that
            // ZWInne returns becomes one logic-model PriceIntervals in an array of the same
            // length.
            return AutoMapper.Mapper.Map<Repository.Models.PriceIntervals[], PriceIntervals[]> (_priceIntervalsService.GetPositionsByDiscountGroup(discountGroup));
        }
    }
}
