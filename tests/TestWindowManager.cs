/*
 * Stands in for the window layer in tests, implementing IWindowManager without showing anything.
 * Every open method passes its argument to Open, which records it in Opened and then hands it to
 * the Window callback, so a test can act on that object as a user would. CloseLastWindow only
 * counts calls.
 */
using KsztaltowanieCeny.UI.Helpers;
using KsztaltowanieCeny.UI.Models;
using System;
using System.Collections.Generic;

namespace KsztaltowanieCeny.Tests
{
    /// <summary>
    /// Records what each window is opened with and, in place of the window, runs the test's own
    /// steps on it.
    /// </summary>
    public class TestWindowManager : IWindowManager
    {
        public readonly List<object> Opened = new List<object>();
        /// <summary>
        /// The default does nothing, so a test that sets no steps can still open windows.
        /// </summary>
        public Action<object> Window = o => { };
        /// <summary>
        /// Only counts; nothing is removed from Opened.
        /// </summary>
        public int Closed;

        void Open(object o)
        {
            // The argument is recorded before the callback runs, so it is listed even if the
            // test's steps throw.
            Opened.Add(o);
            Window(o);
        }

        public void OpenWindowToAddOrEditGroup(GroupHandler gh) => Open(gh);
        /// <summary>
        /// This method gets no argument, so the manager itself is recorded.
        /// </summary>
        public void OpenWindowToManageRotations() => Open(this);
        public void OpenWindowToAddOrEditRotations(object parameters) => Open(parameters);
        public void OpenWindowToAddOrEditPriceIntervals(PriceIntervalsHandler o) => Open(o);
        public void OpenGroupDictionary(object o) => Open(o);
        public void OpenPriceIntervalsDictionary(PriceIntervalsDictionary o) => Open(o);
        public void OpenWindowAssaignTobranch(AssaignToBranch atb) => Open(atb);
        public void OpenCommunicationWindow(CommunicationBase cb) => Open(cb);
        public void OpenPriceGeneratorWindow(PriceGeneratorVM pgvm) => Open(pgvm);
        public void OpenHistoryWindow(HistoryInitialization history) => Open(history);
        public void OpenHistoryDetailsWindow(HistoryInitialization history) => Open(history);
        public void CloseLastWindow() => Closed++;
        public void OpenCopyPriceIntervalsWindow(CopyPriceVM treeNode) => Open(treeNode);
    }
}
