/*
 * Moves rotation records between the logic model and Repository.Models.Rotation for
 * IBranch<Rotation>, delegating storage calls to a ZWInne instance built in the constructor.
 * Create and edit map one object forward before calling ZWInne. The list methods map the returned
 * arrays back with AutoMapper's static mapper.
 */
using System;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.Logic.Service.Branches
{
    public class RotationLogicService : IBranch<Rotation>
    {

        readonly SelroTro.Zwrotnica.ZWInne _rotationService;

        public RotationLogicService()
        {
            _rotationService = new SelroTro.Zwrotnica.ZWInne();
        }

        public void CreateNew(Rotation position)
        {
            _rotationService.CreateNew(AutoMapper.Mapper.Map<Rotation, Repository.Models.Rotation>(position));
        }

        public void EditPosition(Rotation position)
        {
            _rotationService.EditPosition(AutoMapper.Mapper.Map<Rotation, Repository.Models.Rotation>(position));
        }

        public Rotation[] GetAllPositions()
        {
            return AutoMapper.Mapper.Map<Repository.Models.Rotation[], Rotation[]> (_rotationService.GetAllRotationPositions());
        }

        public Rotation[] GetAllPositions(int idOfSubGroup)
        {
            // The sub-group id is forwarded unchanged to the id overload of
            // GetAllRotationPositions. The parameterless overload above applies no filter.
            return AutoMapper.Mapper.Map<Repository.Models.Rotation[], Rotation[]>(_rotationService.GetAllRotationPositions(idOfSubGroup));
        }

        public Rotation[] GetParentPosition()
        {
            return AutoMapper.Mapper.Map<Repository.Models.Rotation[], Rotation[]>(_rotationService.GetParentRotationPosition());
        }

        public Rotation GetPositionById(int parameter)
        {
            throw new NotImplementedException();
        }

        public Rotation GetPositionByName(string name)
        {
            throw new NotImplementedException();
        }

        public Rotation[] GetPositionsByDiscountGroup(int discountGroup)
        {
            throw new NotImplementedException();
        }

        public void RemovePosition(int[] ids)
        {
            // Forwards the whole id array in one call, so removing several rotations takes one
            // ZWInne call rather than one call per id.
            _rotationService.RemoveRotationPositions(ids);
        }
    }
}
