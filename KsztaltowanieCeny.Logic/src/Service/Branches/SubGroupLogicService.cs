/*
 * Connects sub-groups in the logic model with Repository.Models.SubGroup for IBranch<SubGroup>,
 * forwarding each operation to a ZWInne instance. Writes map the logic object before the call, and
 * reads map the returned arrays back. The AutoMapper maps in both directions must therefore be
 * configured first.
 */
using System;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Zwrotnica;

namespace KsztaltowanieCeny.Logic.Service.Branches
{
    public class SubGroupLogicService : IBranch<SubGroup>
    {
        /// <summary>
        /// Assigned in the constructor and nowhere else in this class, even though it is not
        /// readonly, so every method uses the same instance.
        /// </summary>
        ZWInne _subGroupsService;

        public SubGroupLogicService()
        {
            _subGroupsService = new ZWInne();
        }

        public void CreateNew(SubGroup position)
        {
            _subGroupsService.CreateNew(AutoMapper.Mapper.Map<SubGroup, Repository.Models.SubGroup>(position));
        }

        public void EditPosition(SubGroup position)
        {
            _subGroupsService.EditPosition(AutoMapper.Mapper.Map<SubGroup, Repository.Models.SubGroup>(position));
        }

        public SubGroup[] GetAllPositions()
        {
            return AutoMapper.Mapper.Map<Repository.Models.SubGroup[], SubGroup[]> (_subGroupsService.GetAllSubgroupPositions());
        }

        public SubGroup[] GetAllPositions(int idOfParent)
        {
            // idOfParent is forwarded unchanged to GetAllSubgroupPositions(int), and the result is
            // mapped element by element into a new SubGroup array.
            return AutoMapper.Mapper.Map<Repository.Models.SubGroup[], SubGroup[]>(_subGroupsService.GetAllSubgroupPositions(idOfParent));
        }

        public SubGroup[] GetParentPosition()
        {
            return AutoMapper.Mapper.Map<Repository.Models.SubGroup[], SubGroup[]>(_subGroupsService.GetParentSubgroupPosition());
        }

        public SubGroup GetPositionById(int parameter)
        {
            throw new NotImplementedException();
        }

        public SubGroup GetPositionByName(string name)
        {
            throw new NotImplementedException();
        }

        public SubGroup[] GetPositionsByDiscountGroup(int discountGroup)
        {
            throw new NotImplementedException();
        }

        public void RemovePosition(int[] ids)
        {
            _subGroupsService.RemoveSubgroupPositions(ids);
        }
    }
}
