/*
 * Kinds of tree branch; NoBranch is first, so it is the enum's default value of zero.
 */
namespace KsztaltowanieCeny.Logic.Models.Enums
{
    public enum BranchType
    {
        NoBranch,
        Rotation,
        DiscountGroup,
        SubGroup,
        PriceIntervals
    }
}
