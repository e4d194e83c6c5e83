/*
 * Observable state object for working with rotations. It exposes a window manager, an exception
 * handler, a rotation collection, a mode and one selected rotation. Each setter raises
 * PropertyChanged through ObservableObject only when the new value differs from the stored one, so
 * assigning an equal value does not refresh bindings.
 */
using GalaSoft.MvvmLight;
using KsztaltowanieCeny.Logic.Abstract;
using KsztaltowanieCeny.Logic.Models;
using KsztaltowanieCeny.Logic.Models.Enums;
using KsztaltowanieCeny.UI.Helpers;
using System.Collections.ObjectModel;

namespace KsztaltowanieCeny.UI.Models
{
    public class RotationHandler : ObservableObject
    {
        IWindowManager _windowManager;
        public IWindowManager WindowManager
        {
            get { return _windowManager; }
            set
            {
                // Equals(object, object) treats two nulls as equal and otherwise calls the
                // instance's Equals, so reference types here compare by reference unless they
                // override it.
                if (Equals(_windowManager, value))
                {
                    return;
                }

                _windowManager = value;
                // The string must match the property name exactly, or views bound to WindowManager
                // will not update.
                RaisePropertyChanged("WindowManager");
            }
        }

        IUIExceptionHandler _exception;
        public IUIExceptionHandler ExceptionService
        {
            get { return _exception; }
            set
            {
                if (Equals(_exception, value))
                {
                    return;
                }

                _exception = value;
                RaisePropertyChanged("ExceptionService");
            }
        }

        ObservableCollection<Rotation> _rotationCollection;
        public ObservableCollection<Rotation> RotationCollection
        {
            get { return _rotationCollection; }
            set
            {
                if (Equals(_rotationCollection, value))
                {
                    return;
                }

                _rotationCollection = value;
                // Only replacing the whole collection raises this notification; adding or removing
                // items relies on the collection's own CollectionChanged events.
                RaisePropertyChanged("RotationCollection");
            }
        }

        Mode _mode;
        public Mode Mode
        {
            get { return _mode; }
            set
            {
                // Mode is compared with ==, so setting the same value again raises no
                // notification.
                if (_mode == value)
                {
                    return;
                }

                _mode = value;
                RaisePropertyChanged("Mode");
            }
        }
        #region Single entity

        Rotation _singleRotation;
        public Rotation SingleRotation
        {
            get { return _singleRotation; }
            set
            {
                // If Rotation defines value equality, assigning an equal but different instance
                // keeps the old instance and raises nothing.
                if (Equals(_singleRotation, value))
                {
                    return;
                }

                _singleRotation = value;
                RaisePropertyChanged("SingleRotation");
            }
        }
        #endregion
    }
}
