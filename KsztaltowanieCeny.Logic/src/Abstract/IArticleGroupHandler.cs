/*
 * Contract for creating article groups from a list and removing them by an array of ids together
 * with a name.
 */
using KsztaltowanieCeny.Logic.Models;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IArticleGroupHandler
    {
        void CreateNew(List<ArticleGroup> position);

        void RemovePositions(int[] ids, string name);
    }
}
