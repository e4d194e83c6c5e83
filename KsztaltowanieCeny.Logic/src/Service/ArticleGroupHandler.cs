/*
 * Forwards article-group creation and removal to its own ZWInne instance, mapping logic
 * ArticleGroup lists to repository models with AutoMapper first.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Zwrotnica;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Service
{
    public class ArticleGroupHandler : IArticleGroupHandler
    {
        private readonly ZWInne _zw;

        public ArticleGroupHandler()
        {
            _zw = new ZWInne();
        }

        /// <summary>
        /// Needs a configured AutoMapper map between the two ArticleGroup list types before it
        /// runs.
        /// </summary>
        public void CreateNew(List<ArticleGroup> position)
        {
            _zw.CreateNew(AutoMapper.Mapper.Map<List<ArticleGroup>, List<KsztaltowanieCeny.Repository.Models.ArticleGroup>>(position)); 
        }

        public void RemovePositions(int[] ids, string name)
        {
            _zw.RemovePositions(ids, name);
        }
    }
}
