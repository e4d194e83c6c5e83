/*
 * Plain mutable data holder pairing a decimal value with a user string and a time.
 */
using System;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmPriceModifierViewModel
    {
        public decimal Value { get; set; }
        public string User { get; set; }
        public DateTime Time { get; set; }
    }
}
