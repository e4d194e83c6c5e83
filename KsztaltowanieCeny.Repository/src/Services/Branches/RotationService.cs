/*
 * Thin adapter between the Rotation model and the data layer's RotacjaDTO. Writes map the model
 * with AutoMapper's static Mapper and pass it to one RotationSource. Reads take the DTO array from
 * that source and map it back to Rotation[]. The source is created once in the constructor and
 * shared by all calls, and the AutoMapper mappings must already be configured.
 */
using KsztaltowanieCeny.Repository.Abstract;
using KsztaltowanieCeny.Repository.Models;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using AutoMapper;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class RotationService : IBranch<Rotation>
    {
        private RotationSource _rotationSource;

        public RotationService()
        {
            _rotationSource = new RotationSource();
        }

        public void CreateNew(Rotation position)
        {
            _rotationSource.CreateNew(Mapper.Map<Rotation, SelroTro.MotoCls.Models.KsztaltowanieCeny.RotacjaDTO>(position));
        }

        public void EditPosition(Rotation position)
        {
            _rotationSource.EditPosition(Mapper.Map<Rotation, SelroTro.MotoCls.Models.KsztaltowanieCeny.RotacjaDTO>(position));
        }

        /// <summary>
        /// The subgroup id is passed to the source as the only filter. No filtering happens here.
        /// </summary>
        public Rotation[] GetAllPositions(int idOfSubGroup)
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.RotacjaDTO[], Rotation[]>(_rotationSource.GetAllPositions(idOfSubGroup));
        }

        /// <summary>
        /// Returns whatever the source treats as parent rotations, mapped one to one.
        /// </summary>
        public Rotation[] GetParentPosition()
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.RotacjaDTO[], Rotation[]>(_rotationSource.GetParentPosition());
        }

        public Rotation[] GetAllPositions()
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.RotacjaDTO[], Rotation[]>(_rotationSource.GetAllPositions());
        }

        public void RemovePositions(int[] ids)
        {
            _rotationSource.RemovePositions(ids);
        }
    }
}
