using System.Collections.Generic;

namespace KsztaltowanieCeny.Repository.Abstract
{
    /// <summary>
    /// Rozszerzenie o funkcjonalność dla wielu
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IBranchExtension<T>
    {
        /// <summary>
        /// Lets a whole list be saved in one call.
        /// </summary>
        void CreateNew(List<T> positions);
    }
}
