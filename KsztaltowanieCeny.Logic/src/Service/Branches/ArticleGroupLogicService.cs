/*
 * Adapts article groups between the logic model and the repository model for the
 * IBranch<ArticleGroup> contract. Each write maps a Models.ArticleGroup to a
 * Repository.Models.ArticleGroup with AutoMapper's static mapper and passes it to the ZWInne
 * instance this service creates. Each read maps the arrays ZWInne returns back, element by
 * element. Those maps must already be registered in AutoMapper's static configuration, or the
 * calls fail.
 */
using System;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;

namespace KsztaltowanieCeny.Logic.Service.Branches
{
    public class ArticleGroupLogicService : IBranch<ArticleGroup>
    {
        /// <summary>
        /// Created once per service instance in the constructor, and every call on this service
        /// goes through it.
        /// </summary>
        readonly SelroTro.Zwrotnica.ZWInne zw;


        public ArticleGroupLogicService()
        {
            zw = new SelroTro.Zwrotnica.ZWInne();
        }

        public void CreateNew(Models.ArticleGroup position)
        {
            zw.CreateNew(AutoMapper.Mapper.Map<Models.ArticleGroup, Repository.Models.ArticleGroup>(position));
        }

        public void EditPosition(Models.ArticleGroup position)
        {
            zw.EditPosition(AutoMapper.Mapper.Map<Models.ArticleGroup, Repository.Models.ArticleGroup>(position));
        }

        public ArticleGroup[] GetAllPositions()
        {
            // AutoMapper builds a new logic-model array of the same length, mapping each
            // repository element in turn.
            return AutoMapper.Mapper.Map<Repository.Models.ArticleGroup[], Models.ArticleGroup[]>(zw.GetAllArticleGroupPositions());
        }

        public ArticleGroup[] GetAllPositions(int idOfParent)
        {
            return AutoMapper.Mapper.Map<Repository.Models.ArticleGroup[], Models.ArticleGroup[]>(zw.GetAllArticleGroupPositions(idOfParent));
        }        

        public ArticleGroup[] GetParentPosition()
        {
            return AutoMapper.Mapper.Map<Repository.Models.ArticleGroup[], Models.ArticleGroup[]>(zw.GetParentArticleGroupPosition());
        }

        public ArticleGroup GetPositionById(int parameter)
        {
            throw new NotImplementedException();
        }

        public ArticleGroup GetPositionByName(string name)
        {
            throw new NotImplementedException();
        }

        public void RemovePosition(int[] id)
        {
            zw.RemoveArticleGroupPositions(id);
        }

        ArticleGroup[] IBranch<ArticleGroup>.GetPositionsByDiscountGroup(int discountGroup)
        {
            throw new NotImplementedException();
        }
    }
}
