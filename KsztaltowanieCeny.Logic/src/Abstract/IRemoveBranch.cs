/*
 * Contract for removing tree branches by kind; subgroup, discount, rotation and price-interval
 * groups take one id, article groups a list of ids.
 */
using System.Collections.Generic;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IRemoveBranch
    {
        void RemoveSubgroup(int id);

        void RemoveDiscountGroup(int id);

        void RemoveRotationGroup(int id);

        void RemovePriceIntervalGroup(int id);

        void RemoveArticleGroup(List<int> id);
    }
}
