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
        private readonly IWindowManager _windowManager;

        public OnScreenCommunication(IWindowManager windowManager)
        {
            _windowManager = windowManager;
        }

        /// <summary>
        /// Generic success message, used when no more specific confirmation fits.
        /// </summary>
        public void ConfirmOperation()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Operacja została przeprowadzona pomyślnie.", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void ConfirmCreateOperation()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Pozycja została utworzona pomyślnie", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void ConfirmDeleteOperation()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Pozycja została pomyślnie usunieta", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void ConfirmEditOperation()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Pozycja została pomyślnie zmodyfikowana", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void ConfirmPriceChange()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Ceny zostały pomyślnie zmodyfikowane", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void ConfirmUnassignOperation()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Pozycja została pomyślnie odpięta", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void FileSaved()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Konfiguracja została zapisana", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void LogSaved()
        {
            CommunicationBase base1 = new CommunicationBase() { Information = "Plik z logami został zapisany", CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }

        /// <summary>
        /// The text is shown as given; callers are responsible for a readable message.
        /// </summary>
        public void ShowError(string message)
        {
            CommunicationBase base1 = new CommunicationBase() { Information = message, CommunicationType = CommunicationType.Error };
            _windowManager.OpenCommunicationWindow(base1);
        }

        public void ShowWarning(string text)
        {
            CommunicationBase base1 = new CommunicationBase() { Information = text, CommunicationType = CommunicationType.Warning };
            _windowManager.OpenCommunicationWindow(base1);
        }

        /// <summary>
        /// Shown as a confirmation, so informational messages look the same as success messages.
        /// </summary>
        public void Inform(string message)
        {
            CommunicationBase base1 = new CommunicationBase() { Information = message, CommunicationType = CommunicationType.Information };
            _windowManager.OpenCommunicationWindow(base1);
        }
    }
}
