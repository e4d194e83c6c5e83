/*
 * Adapter between the SubGroup model and the data layer's PodgrupaRabatowaDTO. Every write maps
 * the model with AutoMapper and passes it to one SubGroupSource. Every read maps the source's DTO
 * array back to SubGroup[]. The source is created in the constructor and shared, and the static
 * mappings must be configured before use.
 */
using KsztaltowanieCeny.Repository.Models;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using KsztaltowanieCeny.Repository.Abstract;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using AutoMapper;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class SubGroupService : IBranch<SubGroup>
    {
        private SubGroupSource _service;

        public SubGroupService()
        {
            _service = new SubGroupSource();
        }

        public void CreateNew(SubGroup position)
        {
            _service.CreateNew(Mapper.Map<SubGroup, SelroTro.MotoCls.Models.KsztaltowanieCeny.PodgrupaRabatowaDTO>(position));
        }

        public void EditPosition(SubGroup position)
        {
            _service.EditPosition(Mapper.Map<SubGroup, SelroTro.MotoCls.Models.KsztaltowanieCeny.PodgrupaRabatowaDTO>(position));
        }

        /// <summary>
        /// The parent id is passed to the source as the only filter, and the filtering itself
        /// happens there.
        /// </summary>
        public SubGroup[] GetAllPositions(int idOfParent)
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.PodgrupaRabatowaDTO[], SubGroup[]>(_service.GetAllPositions(idOfParent));
        }

        public SubGroup[] GetAllPositions()
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.PodgrupaRabatowaDTO[], SubGroup[]>(_service.GetAllPositions());
        }

        /// <summary>
        /// Parent subgroups are chosen by the source, and this method only maps them.
        /// </summary>
        public SubGroup[] GetParentPosition()
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.PodgrupaRabatowaDTO[], SubGroup[]>(_service.GetParentPosition());
        }

        public void RemovePositions(int[] ids)
        {
            _service.RemovePositions(ids);
        }
    }
}
