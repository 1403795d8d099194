/*
 * Case-insensitive substring test: both strings are lowercased before Contains, and a null for
 * either throws.
 */
namespace Obmelia.Ui.Common
{
    public class TextSearch
    {
        public static bool IstEnthalten(string text, string suchString)
        {
            if (text.ToLower().Contains(suchString.ToLower()))
            {
                return true;
            }
            return false;
        }
    }
}
