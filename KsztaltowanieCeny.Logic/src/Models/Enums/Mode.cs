/*
 * Marks whether an operation adds a new item or edits an existing one.
 */
namespace KsztaltowanieCeny.Logic.Models.Enums
{
    public enum Mode
    {
        Adding,
        Editing
    }
}
