/*
 * Pairs a message text with its CommunicationType, as a plain holder for messages shown to the
 * user.
 */
using KsztaltowanieCeny.Logic.Models.Enums;

namespace KsztaltowanieCeny.UI.Models
{
    /// <summary>
    /// Komunikaty
    /// </summary>
    public class CommunicationBase
    {
        public string Information { get; set; }
        public CommunicationType CommunicationType { get; set; }
    }
}
