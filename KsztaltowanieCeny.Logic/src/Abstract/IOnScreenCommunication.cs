/*
 * Contract for messages shown to the user: confirmations for create, edit, delete, unassign,
 * price-change and general operations, notices for saved files and logs, and warnings, errors and
 * information.
 */
namespace KsztaltowanieCeny.Logic.Abstract
{
    public interface IOnScreenCommunication
    {
        void ConfirmCreateOperation();

        void ConfirmEditOperation();

        void ConfirmDeleteOperation();

        void ShowWarning(string text);

        void ShowError(string message);

        void ConfirmUnassignOperation();

        void ConfirmOperation();

        void FileSaved();

        void LogSaved();

        void ConfirmPriceChange();

        void Inform(string message);
    }
}
