/*
 * Eight level layouts, each starting with a discount group and then some of subgroup, rotation and
 * price intervals, always in that relative order; all eight combinations of those three levels
 * appear.
 */
namespace KsztaltowanieCeny.Logic.Models.Enums
{
    public enum BranchTypeForTreeNode
    {
        DiscounGroup,
        DiscountGroup_SubGroup,
        DiscountGroup_SubGroup_Rotation,
        DiscountGroup_Subgroup_PriceIntervals,
        DiscountGroup_SubGroup_Rotation_PriceIntervals,
        DiscountGroup_Rotation,
        DiscountGroup_Rotation_PriceIntervals,
        DiscountGroup_PriceIntervals
    }
}
