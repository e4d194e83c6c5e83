/*
 * Discount subgroup with a parent id, a name, a default value and a CzyNowa flag.
 */
namespace KsztaltowanieCeny.Repository.Models
{
    public class SubGroup
    {
        public int ID { get; set; }
        public int SubGroupParent { get; set; }
        public string Name { get; set; }
        public decimal DefaultValue { get; set; }
        public bool CzyNowa { get; set; }
    }
}
