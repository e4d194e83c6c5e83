/*
 * Article-group record linking an article id to its discount group, price interval, rotation and
 * subgroup ids.
 */
namespace KsztaltowanieCeny.Repository.Models
{
    public class ArticleGroup
    {
        public int ID { get; set; }
        public int ArticleID { get; set; }
        public int DiscountGroup { get; set; }
        public int PriceIntervals { get; set; }
        public int Rotation { get; set; }
        public int SubGroup { get; set; }
    }
}
