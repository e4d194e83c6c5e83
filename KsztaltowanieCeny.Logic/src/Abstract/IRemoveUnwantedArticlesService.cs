/*
 * Contract that takes an array of articles and returns an array, named for dropping articles whose
 * quantity is above zero.
 */
using SelroTro.MotoCls.Models.KsztaltowanieCeny;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IRemoveUnwantedArticlesService
    {
        PobieraczkaKsztaltowanieCenyBase[] RemoveArticleWithQuantityAboveZero(PobieraczkaKsztaltowanieCenyBase[] articles);
    }
}
