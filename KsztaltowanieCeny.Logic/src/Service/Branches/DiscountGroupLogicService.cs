/*
 * Maps discount groups between the logic model and SelroTro's DiscountGroupDTO rather than a
 * repository model, and forwards each operation to a ZWInne instance owned by the service. Writes
 * map the logic object to a DTO before the call, and reads map the returned DTOs back. A lookup by
 * group name is served here too; it maps a single DTO instead of an array.
 */
using System;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.Logic.Service.Branches
{
    public class DiscountGroupLogicService : IBranch<DiscountGroup>
    {

        /// <summary>
        /// Set only in the constructor; readonly keeps it fixed for the whole lifetime of the
        /// service.
        /// </summary>
        readonly SelroTro.Zwrotnica.ZWInne _discountGroupsService;

        public DiscountGroupLogicService()
        {
            _discountGroupsService = new SelroTro.Zwrotnica.ZWInne();
        }

        public void CreateNew(DiscountGroup position)
        {
            _discountGroupsService.CreateNew(AutoMapper.Mapper.Map<DiscountGroup, SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountGroupDTO>(position));
        }

        public void EditPosition(DiscountGroup position)
        {
            _discountGroupsService.EditPosition(AutoMapper.Mapper.Map<DiscountGroup, SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountGroupDTO>(position));
        }

        public DiscountGroup[] GetAllPositions()
        {
            return AutoMapper.Mapper.Map<SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountGroupDTO[], DiscountGroup[]> (_discountGroupsService.GetAllDiscountGroupPositions());
        }

        public DiscountGroup[] GetAllPositions(int id)
        {
            // The id is passed to ZWInne unchanged, and ZWInne decides which discount groups it
            // selects.
            return AutoMapper.Mapper.Map<SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountGroupDTO[], DiscountGroup[]>(_discountGroupsService.GetAllDiscountGroupPositions(id));
        }

        public DiscountGroup[] GetParentPosition()
        {
            return AutoMapper.Mapper.Map<SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountGroupDTO[], DiscountGroup[]>(_discountGroupsService.GetParentDiscountGroupPosition());
        }

        public void RemovePosition(int[] id)
        {
            _discountGroupsService.RemoveDiscountGroupPositions(id);
        }

        #region equal to interface
        public DiscountGroup GetPositionById(int parameter)
        {
            throw new NotImplementedException();
        }
        #endregion

        public DiscountGroup GetPositionByName(string name)
        {
            // Maps one DTO to one DiscountGroup. The name is forwarded as given, with no trimming
            // or null check here.
            return AutoMapper.Mapper.Map<SelroTro.Ogolne.Dto.KsztaltowanieCeny.DiscountGroupDTO, DiscountGroup>(_discountGroupsService.GetPositionByGroupName(name));
        }

        public DiscountGroup[] GetPositionsByDiscountGroup(int discountGroup)
        {
            throw new NotImplementedException();
        }
    }
}
