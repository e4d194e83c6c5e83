namespace KsztaltowanieCeny.Repository.Abstract
{
    /// <summary>
    /// Common operations for the data tables.
    /// </summary>
    public interface IBranch<T>
    {
        /// <summary>
        /// Zwraca wszystkie rekordy dla danej tabeli
        /// </summary>
        /// <returns></returns>
        T[] GetAllPositions();


        /// <summary>
        /// Pobiera wszyskie obiekty tablicy dla podanego ID 
        /// </summary>
        /// <param name="idOfSubGroup"></param>
        /// <returns></returns>
        T[] GetAllPositions(int idOfSubGroup);

        /// <summary>
        /// Pobiera wszyskie obiekty rodziców tego typu
        /// </summary>
        /// <returns></returns>
        T[] GetParentPosition();

        /// <summary>
        /// Pobiera wszyskie rekordy przypisane do konkretnej grupy rabatowej
        /// </summary>
        /// <param name="discountGroup">ID grupy rabatowej</param>
        /// <returns></returns>
        T[] GetPositionsByDiscountGroup(int discountGroup);

        /// <summary>
        /// Adds one record.
        /// </summary>
        void CreateNew(T position);

        /// <summary>
        /// Updates the record found by the identifier of the given object.
        /// </summary>
        void EditPosition(T position);

        /// <summary>
        /// Usuniecie
        /// </summary>
        /// <param name="id"></param>
        void RemovePositions(int[] id);
    }
}
