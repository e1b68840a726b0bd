using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using update.Configuration;

namespace update.Mobile.Lib
{
    /// <summary>
    /// Like the RequiredAttribute but the ErrorMessage is localized. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public sealed class RequiredLocalizedAttribute : RequiredAttribute
    {
        /// <summary>
        /// Returns a localized error message.
        /// </summary>
        public override string FormatErrorMessage(string name)
        {
            // The configured ErrorMessage is used as a text key, not as literal text. dynamic lets
            // string.Format accept whatever type the text lookup returns.
            dynamic errorMessage = Texts.Current[ErrorMessage];
            // The localized text is a format string with {0} replaced by the member name. A
            // missing text gives an empty message.
            return errorMessage == null ? string.Empty : string.Format(CultureInfo.InvariantCulture, errorMessage, name);
        }
    }
}
