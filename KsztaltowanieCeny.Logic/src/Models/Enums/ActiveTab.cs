/*
 * The three article tabs: all articles, articles not assigned, and articles of the selected
 * branch.
 */
namespace KsztaltowanieCeny.Logic.Models.Enums
{
    public enum ActiveTab
    {
        AllArticles,
        NotAssignedArticles,
        SelectedBranchArticles
    };
}
