/*
 * A behavior for a TextBox that moves keyboard focus to the next element in tab order when Return
 * is pressed. Leaving the box this way also makes any binding that updates on lost focus push its
 * value.
 */
namespace KsztaltowanieCeny.UI.Extension
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interactivity;

    public class TextBoxEnterKeyUpdateBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                base.OnAttached();
                // Subscribing here and unsubscribing in OnDetaching keeps the handler tied to the
                // attached box only. The removal works because a new delegate for the same
                // instance method compares equal.
                this.AssociatedObject.KeyDown += new KeyEventHandler(this.AssociatedObject_KeyDown);
            }
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                this.AssociatedObject.KeyDown -= new KeyEventHandler(this.AssociatedObject_KeyDown);
                base.OnDetaching();
            }
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = sender as TextBox;
            if (textBox != null)
            {
                if (e.Key == Key.Return)
                {
                    // Only Return triggers the move. The event is not marked handled, so other
                    // KeyDown listeners still see it.
                    textBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }
    }
}
