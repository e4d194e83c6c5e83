/*
 * Kind of message shown to the user: information, error or warning.
 */
namespace KsztaltowanieCeny.Logic.Models.Enums
{
    public enum CommunicationType
    {
        Information,
        Error,
        Warning
    }
}
