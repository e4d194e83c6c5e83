/*
 * Builds a CommunicationBase for each kind of user-facing outcome, with either a fixed text or one
 * supplied by the caller, and hands it to the injected window manager. The confirmation methods
 * all use the Information type and differ only in their fixed text. ShowError and ShowWarning pass
 * the caller's text through unchanged, marked Error or Warning. No state is kept apart from the
 * window manager, so the methods can be called in any order.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;

namespace KsztaltowanieCeny.UI.Service
{
    /// <summary>
    /// Shows user messages through the window manager; every method opens one modal-style
    /// communication window of the given type.
    /// </summary>
    public class OnScreenCommunication : IOnScreenCommunication
    {
        /// <summary>
        /// The window manager is the only dependency and is set once in the constructor, so every
        /// message goes through the same instance.
        /// </summary>
        private readonly IWindowManager _windowManager;

        public OnScreenCommunication(IWindowManager windowManager)
        {
            // The argument is stored without a check, so a null manager would throw
            // NullReferenceException only when the first message is shown.
            _windowManager = windowManager;
        }

        /// <summary>
        /// Generic success message, used when no more specific confirmation fits.
        /// </summary>
        public void ConfirmOperation()
        {
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Operacja została przeprowadzona pomyślnie.", CommunicationType = CommunicationType.Information });
        }

        public void ConfirmCreateOperation()
        {
            // The create, delete, edit and unassign confirmations share the Information type and
            // differ only in their text.
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Pozycja została utworzona pomyślnie", CommunicationType = CommunicationType.Information });
        }

        public void ConfirmDeleteOperation()
        {
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Pozycja została pomyślnie usunieta", CommunicationType = CommunicationType.Information });
        }

        public void ConfirmEditOperation()
        {
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Pozycja została pomyślnie zmodyfikowana", CommunicationType = CommunicationType.Information });
        }

        public void ConfirmPriceChange()
        {
            // Unlike the single-item confirmations, this text speaks of prices in the plural.
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Ceny zostały pomyślnie zmodyfikowane", CommunicationType = CommunicationType.Information });
        }

        public void ConfirmUnassignOperation()
        {
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Pozycja została pomyślnie odpięta", CommunicationType = CommunicationType.Information });
        }

        public void FileSaved()
        {
            // FileSaved refers to the configuration and LogSaved to the log file; both use the
            // Information type.
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Konfiguracja została zapisana", CommunicationType = CommunicationType.Information });
        }

        public void LogSaved()
        {
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = "Plik z logami został zapisany", CommunicationType = CommunicationType.Information });
        }

        /// <summary>
        /// The text is shown as given; callers are responsible for a readable message.
        /// </summary>
        public void ShowError(string message)
        {
            // Only ShowError uses the Error type; the message string is passed on as given,
            // including an empty or null one.
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = message, CommunicationType = CommunicationType.Error });
        }

        public void ShowWarning(string text)
        {
            // Only ShowWarning uses the Warning type.
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = text, CommunicationType = CommunicationType.Warning });
        }

        /// <summary>
        /// Shown as a confirmation, so informational messages look the same as success messages.
        /// </summary>
        public void Inform(string message)
        {
            // Inform differs from ConfirmOperation only in taking its text from the caller.
            _windowManager.OpenCommunicationWindow(new CommunicationBase() { Information = message, CommunicationType = CommunicationType.Information });
        }
    }
}
