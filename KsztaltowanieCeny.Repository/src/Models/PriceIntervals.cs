/*
 * Price interval from PriceFrom to PriceTO with a DefaultValue. It is keyed by discount group,
 * subgroup and rotation, and LastModified is filled from the stored row.
 */
using System;

namespace KsztaltowanieCeny.Repository.Models
{
    /// <summary>
    /// Klasa reprezentująca model przedziału cenowego
    /// </summary>
    public class PriceIntervals
    {
        public int ID { get; set; }
        public int DiscoutGroup { get; set; }
        public int SubGroup { get; set; }
        public int Rotation { get; set; }
        public decimal PriceFrom { get; set; }
        public decimal PriceTO { get; set; }
        public decimal DefaultValue { get; set; }
        public DateTime LastModified { get; set; }
    }
}
