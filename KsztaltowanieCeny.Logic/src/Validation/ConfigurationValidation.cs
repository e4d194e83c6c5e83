/*
 * Accepts configuration text only when its first and last characters are braces, and nothing
 * between them is checked.
 */
namespace KsztaltowanieCeny.Logic.Validation
{
    public static class ConfigurationValidation
    {
        public static bool IsValidConfigurationFile(char first, char last)
        {
            if(first == '{' && last == '}')
                return true;

            return false;            
        }
    }
}
