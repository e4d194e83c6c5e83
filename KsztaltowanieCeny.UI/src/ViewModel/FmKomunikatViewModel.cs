/*
 * Turns a CommunicationBase into the state a message window binds to. The constructor copies the
 * message type and text, then uses the type to pick a caption and an icon path. AbortCommand calls
 * CloseAction, which the window's owner supplies after construction. Each property setter returns
 * early when the value is unchanged, so PropertyChanged fires only on a real change.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Models;
using System;

namespace KsztaltowanieCeny.UI.ViewModel
{
    public class FmKomunikatViewModel : ViewModelBase
    {
        private string information;
        private string title;
        private string icon;
        private CommunicationType communicatType;
        private RelayCommand abortCommand;
        private Action closeAction;
        public string Information {
            get { return information; }
            set { 
                // Ordinal comparison treats two nulls as equal, so setting null over null raises
                // nothing.
                if (string.Equals(information, value, StringComparison.Ordinal)) return;
                information = value; 
                RaisePropertyChanged("Information");
            }
        }
        public string Title {
            get { return title; }
            set {
                if (string.Equals(title, value, StringComparison.Ordinal)) return;
                title = value; 
                RaisePropertyChanged("Title");
            }
        }
        public string Icon {
            get { return icon; }
            set {
                if (string.Equals(icon, value, StringComparison.Ordinal)) return;
                icon = value;
                RaisePropertyChanged("Icon");
            }
        }
        public CommunicationType CommunicatType {
            get { return communicatType; }
            set {
                if (communicatType == value)return;
                communicatType = value;
                RaisePropertyChanged("CommunicatType");
            }
        }
        public RelayCommand AbortCommand {
            get { return abortCommand; }
            set {
                if (object.Equals(abortCommand, value)) return;
                abortCommand = value;
                RaisePropertyChanged("AbortCommand");
            } }
        /// <summary>
        /// CloseWindow invokes this delegate directly, so the owner must assign it before
        /// AbortCommand can run.
        /// </summary>
        public Action CloseAction {
            get { return closeAction; }
            set {
                if (object.Equals(closeAction, value)) return;
                    closeAction = value;
                RaisePropertyChanged("CloseAction");
            }
        }
        /// <summary>
        /// The cb argument is dereferenced at once, so it must not be null.
        /// </summary>
        public FmKomunikatViewModel(CommunicationBase cb)
        {
            CommunicatType = cb.CommunicationType;
            Information = cb.Information;
            // The lambda reads CloseAction only when the command executes, not when it is created,
            // so CloseAction may be set after construction.
            AbortCommand = new RelayCommand(() => { CloseWindow(); });
            // Both steps switch on CommunicatType, so it must be set before them; any value other
            // than Information, Error or Warning leaves Icon and Title null.
            AddIconToForm();
            AssaignTitle();
        }
        /// <summary>
        /// Title stays null for any type outside the three cases, as the default branch assigns
        /// nothing.
        /// </summary>
        private void AssaignTitle()
        {
            switch (CommunicatType)
            {
                case CommunicationType.Information:
                    Title = "Informacja";
                    break;
                case CommunicationType.Error:
                    Title = "Błąd";
                    break;
                case CommunicationType.Warning:
                    Title = "Uwaga";
                    break;
                default:
                    break;
            } 
        }
        private void CloseWindow()
        {
            CloseAction();
        }
        /// <summary>
        /// These relative path strings are handed to the view as they are; nothing here checks that
        /// the files exist.
        /// </summary>
        private void AddIconToForm()
        {
            switch (CommunicatType) {
                case CommunicationType.Information:
                    Icon = "../Assets/info.png";
                    break;
                case CommunicationType.Error:
                    Icon = "../Assets/error.png";
                    break;
                case CommunicationType.Warning:
                    Icon = "../Assets/alert.png";
                    break;
                default:
                    break;
            }
        }
    }
}
