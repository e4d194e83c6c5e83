/*
 * Builds the tree branches of discount groups, subgroups, rotations and price intervals from
 * ZWInne data, mapping each repository array to logic models through the static AutoMapper API. It
 * also prepares article-group positions for a chosen branch: it converts the selected articles,
 * copies the branch coordinates onto them and hands them, with the positions already saved, to
 * ZWInne.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using SelroTro.Zwrotnica;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Service
{
    public class BranchHandler : IBranchHandler
    {
        private readonly ZWInne _zw;
        public BranchHandler()
        {
            _zw = new ZWInne();
        }

        /// <summary>
        /// Makes four separate ZWInne calls in sequence. Only the price intervals are sorted, by
        /// PriceFrom ascending, while the other lists keep the order the mapping produced.
        /// </summary>
        public GroupedTreeBranches GetBranches()
        {
            var discounts = GetDiscountGroups();
            var subGroup = GetSubDiscountGroups();
            var rotations = GetRotations();
            var priceIntervals = GetPriceIntervals();

            return new GroupedTreeBranches()
            {
                DiscountGroup = discounts,
                SubGroup = subGroup,
                Rotation = rotations,
                PriceIntervals = priceIntervals.OrderBy(x => x.PriceFrom)
            };
        }

        List<Rotation> GetRotations()
        {
            return AutoMapper.Mapper.Map<KsztaltowanieCeny.Repository.Models.Rotation[], List<Rotation>>(_zw.GetRotations());
        }

        List<DiscountGroup> GetDiscountGroups()
        {
            return AutoMapper.Mapper.Map<DiscountGroupDTO[], List<DiscountGroup>>(_zw.GetDiscountGroups());
        }

        List<SubGroup> GetSubDiscountGroups()
        {
            return AutoMapper.Mapper.Map<KsztaltowanieCeny.Repository.Models.SubGroup[], List<SubGroup>>(_zw.GetSubDiscountGroups());
        }

        List<PriceIntervals> GetPriceIntervals()
        {
            return AutoMapper.Mapper.Map<KsztaltowanieCeny.Repository.Models.PriceIntervals[], List<PriceIntervals>>(_zw.GetPriceIntervals());
        }

        public List<ArticleGroup> ConvertIntoArticleGroup(ArticleDTO[] selectedArticles)
        {
            return AutoMapper.Mapper.Map<ArticleDTO[], List<KsztaltowanieCeny.Logic.Models.ArticleGroup>>(selectedArticles);
        }

        /// <summary>
        /// Every position receives all four coordinates from branch, replacing whatever it held
        /// before. The objects are changed in place, so the caller sees the result in the same
        /// instances.
        /// </summary>
        public void SetMissingArticleGroupPosition(IEnumerable<ArticleGroup> positions, DiscountTreePositionDTO branch)
        {
            foreach (var pos in positions)
            {
                pos.DiscountGroup = branch.DiscountGroup;
                pos.PriceIntervals = branch.PriceIntervals;
                pos.SubGroup = branch.SubGroup;
                pos.Rotation = branch.Rotation;
            }
        }

        /// <summary>
        /// Both lists are mapped to new repository objects before the call, so changes ZWInne makes
        /// to them do not reach the logic-side lists.
        /// </summary>
        public void RemoveSavedArticleGroupPositions(List<ArticleGroup> result, List<ArticleGroup> alreadySavedInDB)
        {
            _zw.RemoveSavedArticleGroupPositions(
                AutoMapper.Mapper.Map<List<ArticleGroup>, List<KsztaltowanieCeny.Repository.Models.ArticleGroup>>(result),
                AutoMapper.Mapper.Map<List<ArticleGroup>, List<KsztaltowanieCeny.Repository.Models.ArticleGroup>>(alreadySavedInDB));
        }
    }
}
