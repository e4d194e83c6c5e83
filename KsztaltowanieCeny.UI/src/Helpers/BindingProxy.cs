/*
 * Freezable holder for one arbitrary object in the Data dependency property, so an instance
 * declared as a resource can take part in data binding and pass a value on to bindings elsewhere.
 */
using System.Windows;

namespace KsztaltowanieCeny.UI.Helpers
{
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this override to return a fresh instance of the same type when it is
        /// cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object),
            typeof(BindingProxy), new UIPropertyMetadata(null));
    }
}
