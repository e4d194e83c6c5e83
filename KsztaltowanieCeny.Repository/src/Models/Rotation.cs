/*
 * Rotation entry with a Parent id, a name and a default value.
 */
namespace KsztaltowanieCeny.Repository.Models
{
    public class Rotation
    {
        public int ID { get; set; }
        public int Parent { get; set; }
        public string Name { get; set; }
        public decimal DefaultValue { get; set; }
    }
}
