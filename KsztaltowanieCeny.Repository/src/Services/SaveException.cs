/*
 * Logs exceptions through SVLog on a background task, so the caller never waits for the write.
 */
using KsztaltowanieCeny.Repository.Abstract;
using SelroTro.MotoDB;
using System;
using System.Threading.Tasks;
namespace KsztaltowanieCeny.Repository.Services
{
    public class SaveException : IExceptionHandler
    {
        private readonly SVLog _log;
        public SaveException()
        {
            _log = new SVLog();
        }
        public void SaveExceptionInDB(string functionName, string description, Exception ex)
        {
            // Fire-and-forget: the task is not awaited, so any failure while logging is not seen
            // by the caller.
            Task.Factory.StartNew(() => { _log.ZapiszBlad(functionName, description, ex); });
        }
    }
}
