/*
 * Reads "coreconfig:" settings from the core configuration service and returns them as the
 * requested type. Null means the service is missing, the path does not parse to a key, or the
 * typed lookup finds no value.
 */
using System;
using System.Globalization;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;
using ISettingsProvider = update.Lib.Contracts.Services.ISettingsProvider;

namespace update.Crm.Settings
{
  public class CoreSettingsProvider : ISettingsProvider
  {
    public string Schema => "coreconfig:";

    /// <summary>
    /// Gets the setting specified by the given <paramref name="path"/>.
    /// </summary>
    public object GetValueAs(IServiceLocator services, string path, Type type)
    {
      ICoreConfigurationService config = services.TryGet<ICoreConfigurationService>();
      if (config == null)
      {
        return null;
      }

      ConfigurationEntryKey key = CoreConfigurationTools.TryParseKey(path);
      if (key == null)
      {
        return null;
      }

      if (type == typeof(double))
      {
        if (config.TryGetDoubleValue(key, out double doubleValue))
        {
          return doubleValue;
        }
      }
      else if (type == typeof(int))
      {
        // Integers are read as doubles and truncated by the cast, so 2.9 becomes 2.
        if (config.TryGetDoubleValue(key, out double number))
        {
          return (int)number;
        }
      }
      else if (type == typeof(bool))
      {
        if (config.TryGetBooleanValue(key, out bool boolValue))
        {
          return boolValue;
        }
      }
      else if (config.TryGetStringValue(key, out string result))
      {
        if (type != typeof(string))
        {
          // Other types are converted from the string with the current culture; a string that
          // cannot be converted makes Convert.ChangeType throw rather than return null.
          return Convert.ChangeType(result, type, CultureInfo.CurrentCulture);
        }

        return result;
      }

      return null;
    }
  }
}
