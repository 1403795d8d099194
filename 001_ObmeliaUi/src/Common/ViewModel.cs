/*
 * Base view model that answers IDataErrorInfo lookups from DataAnnotations attributes; Error is
 * not supported.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Obmelia.Ui.Views;

namespace Obmelia.Ui.Common
{
    public class ViewModel : ObservableObject, IDataErrorInfo
    {
        public string this[string columnName]
        {
            get { return OnValidate(columnName); }
        }

        protected virtual string OnValidate(string propertyName)
        {
            var pValidationContext = new ValidationContext(this, null, null) { MemberName = propertyName };
            var pResults = new Collection<ValidationResult>();

            // All properties are validated, not just propertyName, and the first result naming
            // that property supplies the message; null means there is no error for it.
            if (!Validator.TryValidateObject(this, pValidationContext, pResults, true))
            {
                var r = pResults.FirstOrDefault(result => result.MemberNames.Any(m => m == propertyName));
                
                if (r != null)
                {

                    return r.ErrorMessage;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Eine Fehlermeldung
        /// </summary>
        [System.Obsolete]
        public string Error
        {
            // Reading Error always throws NotSupportedException; only the indexer reports errors.
            get { throw new System.NotSupportedException(); }
        }
    }
}
