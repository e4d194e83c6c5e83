/*
 * Discount range bounded by Minimum and Maximum values and tied to discount-group, price-interval,
 * rotation and subgroup ids.
 */
namespace KsztaltowanieCeny.Repository.Models
{
    public class DiscountRange
    {
        public int Id { get; set; }
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; }


        public int DiscountGroup { get; set; }
        public int PriceIntervals { get; set; }
        public int Rotation { get; set; }
        public int SubGroup { get; set; }

    }
}
