/*
 * Contract for recording an exception together with the function name and a description.
 */
using System;

namespace KsztaltowanieCeny.Repository.Abstract
{
    public interface IExceptionHandler
    {
        void SaveExceptionInDB(string functionName, string description, Exception inner);
    }
}
