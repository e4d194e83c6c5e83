/*
 * Implements the file input and output service with Windows Forms open and save dialogs. OpenFile
 * reads the whole text file the user picks and checks it as a configuration file, while SaveInFile
 * and SaveLogFile write given text to a file the user picks. Warnings and save confirmations go
 * through the injected on-screen communication object. Read and write failures are first recorded
 * by a UIExceptionHandler created in the constructor and then rethrown as a plain Exception with a
 * user-facing message.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.Logic.Validation;
using System;
using System.IO;
using System.Windows.Forms;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class IOServics : IIOService
    {
        /// <summary>
        /// Created here rather than injected, and used only to log an exception before a new one is
        /// thrown.
        /// </summary>
        private readonly IUIExceptionHandler _exceptionHandler;
        private readonly IOnScreenCommunication _communication;

        /// <summary>
        /// The communication object is stored as given and carries every warning and save
        /// confirmation shown by this class.
        /// </summary>
        public IOServics(IOnScreenCommunication communication)
        {
            _exceptionHandler = new UIExceptionHandler();
            _communication = communication;
        }

        /// <summary>
        /// Returns the file text, or an empty string both when the user cancels and when the
        /// content fails validation, so the return value alone cannot tell these cases apart; each
        /// case shows its own warning first.
        /// </summary>
        public string OpenFile()
        {
            var fileText = RawOpenFile(out var canceled);
            if (canceled)
            {
                _communication.ShowWarning("Przerwano wczytywanie konfiguracji");
                return string.Empty;
            }

            // Validation sees only the first and last characters of the text. The IsNullOrEmpty
            // check comes first so that fileText[0] cannot throw on an empty file; a one-character
            // file passes the same character as both arguments.
            if (string.IsNullOrEmpty(fileText) || !ConfigurationValidation.IsValidConfigurationFile(fileText[0], fileText[fileText.Length - 1]))
            {
                _communication.ShowWarning("Wczytany plik nie jest poprawnym plikiem konfiguracyjnym");
                fileText = string.Empty;
            }
            return fileText;
        }

        /// <summary>
        /// Shows the open dialog and reads the chosen file whole. canceled becomes true only when
        /// the dialog result is not OK, and read errors are logged and rethrown rather than
        /// returned.
        /// </summary>
        private string RawOpenFile(out bool canceled)
        {
            canceled = false;

            string fileText = string.Empty;
            string fileName = string.Empty;

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "Dokument tekstowy (*.txt)|*.txt";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;
                    // The stream opened by the dialog is disposed together with the StreamReader
                    // when the using block below ends.
                    Stream fileStream = openFileDialog.OpenFile();
                    try
                    {
                        using (StreamReader reader = new StreamReader(fileStream))
                        {
                            fileText = reader.ReadToEnd();
                        }
                    }
                    catch (IOException e)
                    {
                        // An IOException, such as a file held by another process, gets a message
                        // asking the user to check whether the file is in use; any other exception
                        // gets a generic message. The new exception does not carry the original as
                        // its inner exception.
                        _exceptionHandler.SaveExceptionInDB("OpenFile", "Wczytywanie danych z pliku", e);
                        throw new Exception("Nie można wczytać pliku, proszę sprawdzić czy nie jest on aktualnie używany");
                    }
                    catch (Exception e)
                    {
                        _exceptionHandler.SaveExceptionInDB("OpenFile", "Wczytywanie danych z pliku", e);
                        throw new Exception("Nie można wczytać pliku");
                    }
                    return fileText;
                }
                else
                {
                    canceled = true;
                }
                return fileText;
            }
        }

        /// <summary>
        /// Writes text to the file chosen in the save dialog, replacing any existing content, then
        /// confirms with FileSaved. Cancelling the dialog writes nothing and shows no message.
        /// </summary>
        public void SaveInFile(string text)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Dokument tekstowy (*.txt)|*.txt",
                DefaultExt = "txt",
                FilterIndex = 2,
                RestoreDirectory = true,
                Title = "Zapisz ustawienia do pliku"
            };

            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    File.WriteAllText(saveFileDialog.FileName, text);
                    _communication.FileSaved();
                }
            }
            catch (IOException e)
            {
                // Same log-then-rethrow handling as in RawOpenFile, split between IOException and
                // any other exception.
                _exceptionHandler.SaveExceptionInDB("OpenFile", "Zapisywanie danych do pliku", e);
                throw new Exception("Nie można wczytać pliku, proszę sprawdzić czy nie jest on aktualnie używany");
            }
            catch (Exception e)
            {
                _exceptionHandler.SaveExceptionInDB("OpenFile", "Zapisywanie danych do pliku", e);
                throw new Exception("Nie udało się zapisać pliku");
            }
        }

        /// <summary>
        /// Follows the same flow as SaveInFile, with its own dialog title and LogSaved as the
        /// confirmation.
        /// </summary>
        public void SaveLogFile(string text)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Dokument tekstowy (*.txt)|*.txt",
                DefaultExt = "txt",
                FilterIndex = 2,
                RestoreDirectory = true,
                Title = "Zapisz log do pliku"
            };

            try
            {
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    File.WriteAllText(saveFileDialog.FileName, text);
                    _communication.LogSaved();
                }
            }
            catch (IOException e)
            {
                _exceptionHandler.SaveExceptionInDB("OpenFile", "Zapisywanie logów do pliku", e);
                throw new Exception("Nie można wczytać pliku, proszę sprawdzić czy nie jest on aktualnie używany");
            }
            catch (Exception e)
            {
                _exceptionHandler.SaveExceptionInDB("OpenFile", "Zapisywanie logów do pliku", e);
                throw new Exception("Nie udało się zapisać pliku");
            }
        }
    }
}
