/*
 * Opens the application's dialogs modally and keeps the last one in a static field that
 * CloseLastWindow closes. Each Open method builds its window from the given argument, stores it,
 * then blocks in ShowDialog until the window closes. Because the window is stored before
 * ShowDialog, code running inside the dialog can close it through CloseLastWindow. Any exception
 * while building or showing a window is written to the database through UIExceptionHandler. For
 * every window except the price generator, the user also sees an on-screen error.
 */
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Service;
using KsztaltowanieCeny.UI.Models;
using System;
using System.Windows;
using KsztaltowanieCeny.UI.Views;
using KsztaltowanieCeny.UI.Service;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// Static, so every WindowManager instance shares it. A dialog opened from inside another
        /// overwrites it. After the inner dialog closes, the field still holds that inner, closed
        /// window rather than the outer one.
        /// </summary>
        static Window _lastOpenedWindow;
        readonly IUIExceptionHandler _exceptionService;
        readonly IOnScreenCommunication _communication;

        public WindowManager()
        {
            _exceptionService = new UIExceptionHandler();
            // The on-screen messenger receives this manager.
            _communication = new OnScreenCommunication(this);
        }

        public void CloseLastWindow()
        {
            // Throws NullReferenceException when no window has been opened yet, since the field
            // starts as null.
            _lastOpenedWindow.Close();
        }
        public void OpenWindowToAddOrEditGroup(GroupHandler gh)
        {
            try
            {
                _lastOpenedWindow = new FmDodajLubEdytujGrupy(gh);
                // Blocks until the dialog closes. The catch covers failures in the window's
                // constructor as well as in ShowDialog.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenWindowToAddOrEditGroup", $"Otwarcie okna edytowania grupy", e);
                _communication.ShowError("Nie udało się otworzyć okna podgrup rabatowych. Zapisano log błędu do bazy");
            }
        }

        public void OpenWindowToAddOrEditRotations(object rotation)
        {
            try
            {
                // The as cast hands null to the window when rotation is not a RotationHandler.
                _lastOpenedWindow = new FmDodajLubEdytujRotacje(rotation as RotationHandler);
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenWindowToAddOrEditRotations", $"Otwarcie okna edytowania rotacji", e);
                _communication.ShowError("Nie udało się otworzyć okna rotacji. Zapisano log błędu do bazy");
            }
        }

        public void OpenWindowToManageRotations()
        {
            try
            {
                _lastOpenedWindow = new FmZarzadzanieRotacjami();
                // Takes no argument, so the window gets its data by other means.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenWindowToManageRotations", $"Otwarcie okna zarzadzania rotacjami", e);
                _communication.ShowError("Nie udało się otworzyć okna zarzadzania rotacjami. Zapisano log błędu do bazy");
            }
        }

        public void OpenWindowToAddOrEditPriceIntervals(PriceIntervalsHandler o)
        {
            try
            {
                _lastOpenedWindow = new FmDodajLubEdytujPrzedzialCenowy(o);
                // The handler passes straight to the window without a cast.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenWindowToAddOrEditPriceIntervals", $"Otwarcie okna slownikow", e);
                _communication.ShowError("Nie udało się otworzyć okna przedziałów cenowych. Zapisano log błędu do bazy");
            }
        }

        public void OpenGroupDictionary(object o)
        {
            try
            {
                // The as cast hands null to the window when o is not a GroupManagementDictionary.
                _lastOpenedWindow = new FmZarzadzanieGrupami(o as GroupManagementDictionary);
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenGroupDictionary", $"Otwarcie okna slownikow", e);
                _communication.ShowError("Nie udało się otworzyć okna słowników. Zapisano log błędu do bazy");
            }
        }

        public void OpenPriceIntervalsDictionary(PriceIntervalsDictionary o)
        {
            try
            {
                _lastOpenedWindow = new FmZarzadzaniePrzedzialemCenowym(o);
                // Same pattern: store the window, then show it modally.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenPriceIntervalsDictionary", $"Otwarcie okna slownikow", e);
                _communication.ShowError("Nie udało się otworzyć okna słowników przedziałów cenowych. Zapisano log błędu do bazy");
            }
        }

        public void OpenWindowAssaignTobranch(AssaignToBranch atb)
        {
            try
            {
                _lastOpenedWindow = new FmPrzypiszDoGalezi(atb);
                // The window receives the AssaignToBranch object as given.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenWindowAssaignTobranch", $"Otwarcie okna dodawania do galezi", e);
                _communication.ShowError("Nie udało się otworzyć okna przypisz do gałęzi. Zapisano log błędu do bazy");
            }
        }

        public void OpenCommunicationWindow(CommunicationBase cb)
        {
            try
            {
                _lastOpenedWindow = new FmKomunikat(cb);
                // Shows the CommunicationBase content in its own modal window.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenCommunicationWindow", $"Otwarcie okna komunikatu", e);
                _communication.ShowError("Nie udało się otworzyć okna komunikatu. Zapisano log błędu do bazy");
            }
        }

        public void OpenPriceGeneratorWindow(PriceGeneratorVM pgvm)
        {
            try
            {
                _lastOpenedWindow = new FmGenerujCeny(pgvm);
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                // Only logs the failure; the user sees no error message for this window.
                _exceptionService.SaveExceptionInDB("OpenPriceGeneratorWindow", $"Otwarcie okna tworzenia przedzialow cenowych", e);
            }
        }

        public void OpenHistoryWindow(HistoryInitialization his)
        {
            try
            {
                _lastOpenedWindow = new FmKsztaltowanieCenyHistoria(his);
                // The history list and its details window take the same HistoryInitialization
                // type.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenHistoryWindow", $"Otwarcie okna historii", e);
                _communication.ShowError("Nie udało się otworzyć okna historii. Zapisano log błędu do bazy");
            }
        }

        public void OpenHistoryDetailsWindow(HistoryInitialization history)
        {
            try
            {
                _lastOpenedWindow = new FmSzczegolyHistoriiKsztaltowaniaCen(history);
                // Replaces the stored window, so CloseLastWindow targets this details dialog while
                // it is open.
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenHistoryDetailsWindow", $"Otwarcie okna szczegolow historii", e);
                _communication.ShowError("Nie udało się otworzyć okna szczegółów historii. Zapisano log błędu do bazy");
            }
        }

        public void OpenCopyPriceIntervalsWindow(CopyPriceVM treeNode)
        {
            try
            {
                // Opens the copy window for the given CopyPriceVM, which is passed on unchanged.
                _lastOpenedWindow = new FmKopiujCeny(treeNode);
                _lastOpenedWindow.ShowDialog();
            }
            catch (Exception e)
            {
                _exceptionService.SaveExceptionInDB("OpenCopyPriceIntervalsWindow", $"Kopiowanie przedzialow cenowych", e);
                _communication.ShowError("Nie udało się otworzyć okna kopiowania przedziałów cenowych. Zapisano log błędu do bazy");
            }
        }
    }
}
