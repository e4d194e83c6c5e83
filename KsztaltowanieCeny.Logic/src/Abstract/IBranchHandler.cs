/*
 * Contract for building grouped tree branches and turning selected article DTOs into an
 * ArticleGroup list; it also fills positions from a discount-tree branch DTO and takes groups
 * already saved in the database out of a result list.
 */
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IBranchHandler
    {
        GroupedTreeBranches GetBranches();

        List<ArticleGroup> ConvertIntoArticleGroup(ArticleDTO[] selectedArticles);

        void SetMissingArticleGroupPosition(IEnumerable<ArticleGroup> positions, DiscountTreePositionDTO branch);

        void RemoveSavedArticleGroupPositions(List<ArticleGroup> result, List<ArticleGroup> alreadySavedInDB);
    }
}
