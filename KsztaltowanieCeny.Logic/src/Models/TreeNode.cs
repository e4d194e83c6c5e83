/*
 * Base for the tree nodes in this folder. It holds the shared id, name, parent, default value,
 * margin and counter values, keeps an observable child list and implements INotifyPropertyChanged.
 * Each setter compares with its backing field and returns early when they are equal. Otherwise it
 * stores the value and passes preallocated event args from properties to RaisePropertyChanged,
 * which subclasses reuse for their own properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using KsztaltowanieCeny.Logic.Abstract;


namespace KsztaltowanieCeny.Logic.Models
{
    public class TreeNode : ITreeNode, INotifyPropertyChanged
    {
        #region Constructors
        public TreeNode()
        {
            // Children is created here so AddChild and RemoveChild can use it on a new node
            // without a null check.
            Children = new ObservableCollection<ITreeNode>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inserts at index 0, so the newest child is listed first; it does not set the child's
        /// Parent or change CounterChildren.
        /// </summary>
        public void AddChild(ITreeNode child)
        {
            Children.Insert(0, child);
        }

        public void RemoveChild(ITreeNode child)
        {
            if (child == null) { return; }

            // Matches by ID, not by reference, and removes only the first node with that ID, so a
            // different instance with the same ID removes the stored one.
            var removeChild = Children.FirstOrDefault(w => w.ID == child.ID);
            // The counter drops by the removed child's own CounterChildren, not by one: 10 here
            // minus a removed child holding 3 leaves 7. If nothing matches, nothing changes.
            if (removeChild != null && Children.Remove(removeChild))
                CounterChildren -= removeChild.CounterChildren;
        }
        #endregion

        #region Events

        /// <summary>
        /// Keeps the event's backing field out of serialization, so subscribers are not serialized
        /// with the node.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Copying the handler to a local first means that a subscriber removed on another
            // thread between the check and the call cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler != null) handler(this, eventArgs);

        }

        #endregion

        #region Properties

        public ObservableCollection<ITreeNode> Children
        {
            get
            {
                return _children;
            }


            set
            {
                if (Equals(_children, value)) { return; }

                _children = value;
                RaisePropertyChanged(properties.Children);
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }


            set
            {
                if (_id == value) { return; }

                _id = value;
                RaisePropertyChanged(properties.ID);
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }


            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) { return; }

                _name = value;
                RaisePropertyChanged(properties.Name);
            }
        }

        public ITreeNode Parent
        {
            get
            {
                return _parent;
            }


            set
            {
                // TreeNode does not override Equals, so for TreeNode instances this compares
                // references.
                if (Equals(_parent, value)) { return; }

                _parent = value;
                RaisePropertyChanged(properties.Parent);
            }
        }

        public decimal DefaultValue
        {
            get
            {
                return _defaultValue;
            }


            set
            {
                if (_defaultValue == value) { return; }

                _defaultValue = value;
                RaisePropertyChanged(properties.DefaultValue);
            }
        }

        public int CounterChildren
        {
            get
            {
                return _counterChildren;
            }


            set
            {
                if (_counterChildren == value) { return; }

                _counterChildren = value;
                RaisePropertyChanged(properties.CounterChildren);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }


            set
            {
                if (_isSelected == value) { return; }

                _isSelected = value;
                RaisePropertyChanged(properties.IsSelected);
            }
        }
        public bool CzyNowa
        {
            get
            {
                return _czyNowa;
            }


            set
            {
                if (_czyNowa == value) { return; }

                _czyNowa = value;
                RaisePropertyChanged(properties.CzyNowa);
            }
        }
        public decimal MinMarza
        {
            get
            {
                return _minMarza;
            }


            set
            {
                if (_minMarza == value) { return; }

                _minMarza = value;
                RaisePropertyChanged(properties.MinMarza);
            }
        }
        public decimal MaxMarza
        {
            get
            {
                return _maxMarza;
            }


            set
            {
                // Equals on two decimals compares them numerically, the same as == in MinMarza, so
                // both margins skip equal values in the same way.
                if (Equals(_maxMarza, value)) { return; }

                _maxMarza = value;
                RaisePropertyChanged(properties.MaxMarza);
            }
        }

        #endregion

        #region Fields


        private ObservableCollection<ITreeNode> _children;

        private int _id;

        private string _name;

        private ITreeNode _parent;

        private decimal _defaultValue;

        /// <summary>
        /// Public field: writing to it directly skips the notification that the CounterChildren
        /// property raises.
        /// </summary>
        public int _counterChildren;

        private bool _czyNowa;

        private decimal _minMarza;

        private decimal _maxMarza;

        #endregion
    }
}
