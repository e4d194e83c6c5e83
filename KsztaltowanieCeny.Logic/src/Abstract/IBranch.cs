/*
 * Generic contract for reading and changing positions of type T: fetch all, by subgroup, parent,
 * id, discount group or name, and create, edit or remove them.
 */
namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IBranch<T>
    {
        T[] GetAllPositions();

        T[] GetAllPositions(int idOfSubGroup);

        T[] GetParentPosition();

        T GetPositionById(int parameter);

        T[] GetPositionsByDiscountGroup(int discountGroup);

        T GetPositionByName(string name);

        void CreateNew(T position);

        void EditPosition(T position);

        /// <summary>
        /// Removal takes an array, so several ids go in one call.
        /// </summary>
        void RemovePosition(int[] id);
    }
}
