/*
 * Hands a function name, a description and the caught exception unchanged to
 * ZWInne.SaveExceptionInDB through an instance created with the handler.
 */
using KsztaltowanieCeny.Logic.Abstract;
using SelroTro.Zwrotnica;
using System;

namespace KsztaltowanieCeny.Logic.Service
{
    public class UIExceptionHandler : IUIExceptionHandler
    {
        private readonly ZWInne _service;

        public UIExceptionHandler()
        {
            _service = new ZWInne();
        }

        public void SaveExceptionInDB(string functionName, string description, Exception inner)
        {
            _service.SaveExceptionInDB(functionName, description, inner);
        }
    }
}
