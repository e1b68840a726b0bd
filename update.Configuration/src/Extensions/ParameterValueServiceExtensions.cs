/*
 * Reads named web configuration values and converts them to int or bool. When the service returns
 * null for the name, the caller's default comes back unchanged.
 */
#region Using Directives

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

using update.Configuration.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.ComponentModel;

#endregion

namespace update.Configuration.Extensions
{
    public static class ParameterValueServiceExtensions
    {
        public static int GetParameterValue(this IWebConfigurationValueService service, string name, int defaultValue)
        {
            var strValue = service.GetWebConfigValue(name);
            if (strValue == null)
                return defaultValue;
            return strValue.TryParseInt32(defaultValue);
        }
        public static bool GetParameterValue(this IWebConfigurationValueService service, string name, bool defaultValue)
        {
            var strValue = service.GetWebConfigValue(name);
            if (strValue == null)
                return defaultValue;
            // The bool default is passed to the integer parse as 1 or 0, and the result counts as
            // true when it is nonzero, so "0" gives false and "5" gives true.
            return strValue.TryParseInt32(defaultValue ? 1 : 0) != 0;
        }
    }
}
