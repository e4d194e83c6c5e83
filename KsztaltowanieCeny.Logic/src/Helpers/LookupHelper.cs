/*
 * Splits articles into those whose Id appears among the ArticleIDs of already saved ArticleGroup
 * entries and those whose Id does not. Both ways build an int array indexed by ID, sized to the
 * largest ID on either side plus one, so each lookup is a single array access.
 */
using KsztaltowanieCeny.Logic.Models;
using SelroTro.Ogolne.Dto.KsztaltowanieCeny;
using System.Collections.Generic;
using System.Linq;

namespace KsztaltowanieCeny.Logic.Helpers
{
    public static class LookupHelper
    {
        public static List<ArticleDTO> FindArticleFromAlreadySaved(ref List<ArticleDTO> articles, List<ArticleGroup> alreadySaved)
        {
            var result = new List<ArticleDTO>();

            // The table is sized from both lists. For example, a highest article Id of 7 and a
            // highest saved ArticleID of 12 give 13 slots, so every index below is in range.
            int[] lookForTable = new int[CountMaxValue(ref articles, ref alreadySaved)];
            for(int i = 0; i < alreadySaved.Count; i++)
            {
                // Each slot stores its own ID, so a non-zero value marks a saved ID.
                lookForTable[alreadySaved[i].ArticleID] = alreadySaved[i].ArticleID;
            }

            //Sprawdz czy w już zapisanych jest takie id zapisane
            for(int i = 0; i < articles.Count; i++)
            {
                if(FindPosition(articles[i].Id, ref lookForTable) != -1)
                {
                    result.Add(articles[i]);
                }
            }

            return result;
        }

        public static List<ArticleDTO> FindArticleNotAssigned(List<ArticleDTO> articles, List<ArticleGroup> alreadySaved)
        {
            var result = new List<ArticleDTO>();

            int[] lookForTable = new int[CountMaxValue(ref articles, ref alreadySaved)];
            for (int i = 0; i < alreadySaved.Count; i++)
            {
                lookForTable[alreadySaved[i].ArticleID] = alreadySaved[i].ArticleID;
            }

            //Sprawdz czy w już zapisanych jest takie id zapisane
            for (int i = 0; i < articles.Count; i++)
            {
                if (FindPosition(articles[i].Id, ref lookForTable) == -1)
                {
                    result.Add(articles[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// The ref arguments are only read. An empty list counts as 0, so two empty lists give a
        /// table of length 1.
        /// </summary>
        private static int CountMaxValue(ref List<ArticleDTO> articles, ref List<ArticleGroup> alreadySaved)
        {
            return new int[] { articles.Count > 0 ? articles.Max(m => m.Id) : 0
                    , alreadySaved.Count > 0 ? alreadySaved.Max(m => m.ArticleID) : 0}.Max() + 1;
        }

        private static int FindPosition(int lookingArticleId, ref int[] hashTable)
        {
            int result = -1;

            // A saved ArticleID of 0 also stores 0, so ID 0 is never reported as found.
            if(hashTable[lookingArticleId] > 0)
            {
                return lookingArticleId;
            }

            return result;
        }
    }
}
