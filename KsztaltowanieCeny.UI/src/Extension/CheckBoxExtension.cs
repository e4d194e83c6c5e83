/*
 * Reads a CheckBox's nullable IsChecked as a plain bool, treating the indeterminate null state as
 * unchecked.
 */
namespace KsztaltowanieCeny.UI.Extension
{
    using System.Windows.Controls;

    public static class CheckBoxExtension
    {
        public static bool CheckedValue(this CheckBox checkBox)
        {
            if (!checkBox.IsChecked.HasValue)
            {
                return false;
            }

            return checkBox.IsChecked.Value;
        }
    }
}
