/*
 * Declares the window operations the UI layer uses to open its dialogs and to close them. Each
 * open method receives the model or handler the window shows. AssaignToBranchFacade stores the
 * instance it is given in each AssaignToBranch it builds.
 */
namespace KsztaltowanieCeny.UI.Helpers
{
    using KsztaltowanieCeny.UI.Models;

    public interface IWindowManager
    {
        void OpenWindowToAddOrEditGroup(GroupHandler gh);

        void OpenWindowToManageRotations();
        /// <summary>
        /// The rotation editor takes an untyped object, unlike the typed price-interval variant.
        /// Callers and implementations must therefore agree on the actual type passed.
        /// </summary>
        void OpenWindowToAddOrEditRotations(object parameters);
        void OpenWindowToAddOrEditPriceIntervals(PriceIntervalsHandler o);
        void OpenGroupDictionary(object o);
        void OpenPriceIntervalsDictionary(PriceIntervalsDictionary o);
        void OpenWindowAssaignTobranch(AssaignToBranch atb);
        void OpenCommunicationWindow(CommunicationBase cb);
        void OpenPriceGeneratorWindow(PriceGeneratorVM pgvm);
        void OpenHistoryWindow(HistoryInitialization history);
        void OpenHistoryDetailsWindow(HistoryInitialization history);
        void CloseLastWindow();
        void OpenCopyPriceIntervalsWindow(CopyPriceVM treeNode);
    }
}
