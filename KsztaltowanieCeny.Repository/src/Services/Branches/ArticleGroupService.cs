/*
 * Translates article groups between the repository's ArticleGroup model and the data layer's
 * GrupaArtykulDTO. Each shown method either maps its input with AutoMapper's static Mapper and
 * passes it to one ArticleGroupSource, or calls that source and maps the returned DTO array back.
 * The source is created once in the constructor and shared by every call. The static AutoMapper
 * configuration has to be set up before any of these methods runs, or Mapper.Map throws.
 */
using System.Collections.Generic;
using KsztaltowanieCeny.Repository.Models;
using SelroTro.MotoDB.KsztaltowanieCeny.Services;
using KsztaltowanieCeny.Repository.Abstract;
using SelroTro.Ogolne.Slowniki.Models.DiscoutGroupsUnit;
using AutoMapper;

namespace KsztaltowanieCeny.Repository.Services.Branches
{
    public partial class ArticleGroupService : IBranch<ArticleGroup>, IBranchExtension<ArticleGroup>
    {
        /// <summary>
        /// The single data-layer source used by every method of this instance.
        /// </summary>
        private ArticleGroupSource _service;

        public ArticleGroupService()
        {
            _service = new ArticleGroupSource();
        }

        /// <summary>
        /// Dodanie pojedynczej grupy
        /// </summary>
        /// <param name="position"></param>
        public void CreateNew(ArticleGroup position)
        {
            _service.CreateNew(Mapper.Map<ArticleGroup, SelroTro.MotoCls.Models.KsztaltowanieCeny.GrupaArtykulDTO>(position));
        }

        /// <summary>
        /// Dodanie listy grup
        /// </summary>
        /// <param name="position"></param>
        public void CreateNew(List<ArticleGroup> position)
        {
            // The whole list is mapped in one call and handed to the source as a single list, not
            // as one call per item.
            _service.CreateNew(Mapper.Map<List<ArticleGroup>, List<SelroTro.MotoCls.Models.KsztaltowanieCeny.GrupaArtykulDTO>>(position));
        }

        public void EditPosition(ArticleGroup position)
        {
            _service.EditPosition(Mapper.Map<ArticleGroup, SelroTro.MotoCls.Models.KsztaltowanieCeny.GrupaArtykulDTO>(position));
        }

        public ArticleGroup[] GetAllPositions()
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.GrupaArtykulDTO[], ArticleGroup[]>(_service.GetAllPositions());        
        }

        /// <summary>
        /// The argument is named articleId here, and it is passed unchanged as the one int filter
        /// of the source call.
        /// </summary>
        public ArticleGroup[] GetAllPositions(int articleId)
        {
            return Mapper.Map<SelroTro.MotoCls.Models.KsztaltowanieCeny.GrupaArtykulDTO[], ArticleGroup[]>(_service.GetAllPositions(articleId));
        }

        /// <summary>
        /// Extra overload outside IBranch: the name is passed to the source together with the ids,
        /// without change.
        /// </summary>
        public void RemovePositions(int[] ids, string name)
        {
            _service.RemovePositions(ids, name);
        }

        public void RemovePositions(int[] id)
        {
            _service.RemovePositions(id);
        }
    }
}
