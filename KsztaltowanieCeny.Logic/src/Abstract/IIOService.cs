/*
 * Contract for writing text to a file or a log file and reading file text back.
 */
namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IIOService
    {
        void SaveInFile(string text);

        void SaveLogFile(string text);

        string OpenFile();
    }
}
