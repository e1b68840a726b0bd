#region Using Directives

using System;

using update.Configuration.Contracts;
using update.Lib.Extensions;

#endregion

namespace update.Configuration.Extensions
{
    public static class WebConfigParameterExtensions
    {
        /// <summary>
        /// Returns the first option whose Value equals optionValue under a current-culture
        /// comparison. Options with a null Value are skipped, a null optionValue matches none, and
        /// a null option list gives null.
        /// </summary>
        public static WebConfigOption FindOption(this WebConfigParameter parameter, string optionValue)
        {
            if (parameter.Options == null)
                return null;

            foreach (var option in parameter.Options)
            {
                if (option.Value != null && string.Compare(option.Value, optionValue, StringComparison.CurrentCulture) == 0)
                {
                    return option;
                }
            }
            return null;
        }
    }
}
