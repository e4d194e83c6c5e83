/*
 * Contract for recording an exception in a database together with the function name and a
 * description.
 */
using System;

namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IUIExceptionHandler
    {
        void SaveExceptionInDB(String functionName, String description, Exception inner);
    }
}
