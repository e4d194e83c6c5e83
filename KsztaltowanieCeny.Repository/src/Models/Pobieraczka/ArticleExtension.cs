/*
 * Links an article id to a prefix-index text and an optional ArticleOrg id.
 */
namespace KsztaltowanieCeny.Repository.Models.Pobieraczka
{
    public class ArticleExtension
    {
        public int ArticleId { get; set; }
        public string PrefixIndex { get; set; }
        public int? ArticleOrg { get; set; }
    }
}
