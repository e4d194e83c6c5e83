using System;

namespace KsztaltowanieCeny.Repository.Models.History
{
    /// <summary>
    /// The date range for the history list; both bounds are passed to the source through the
    /// mapping.
    /// </summary>
    public class HistoryFilters
    {
        /// <summary>
        /// Data od
        /// </summary>
        public DateTime DateFrom { get; set; }
        /// <summary>
        /// Data do
        /// </summary>
        public DateTime DateTo { get; set; }
        /// <summary>
        /// Tworzenie obiektu z filtrem do listy historii
        /// </summary>
        public HistoryFilters()
        {
        }
    }
}
