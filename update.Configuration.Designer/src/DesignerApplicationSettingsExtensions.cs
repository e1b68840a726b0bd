/*
 * Reads typed values from designer settings and writes values into a settings dictionary. Each
 * getter looks the name up with TryGetValue and returns a fallback when the name is absent: false,
 * the caller's default, or null. Booleans are stored in IntValue as 1 or 0. Each Set overload
 * replaces any existing entry with that name and returns the same dictionary, so calls can be
 * chained.
 */
using System;
using System.Collections.Generic;

using update.Lib;

namespace update.Configuration.Designer
{
  public static class DesignerApplicationSettingsExtensions
  {
    public static bool GetBoolean(this IDesignerApplicationSettings settings, SettingName name)
    {
      SettingValue value;
      if (!settings.TryGetValue(name, out value))
      {
        return false;
      }
      // Any nonzero IntValue counts as true, not just 1.
      return value.IntValue != 0;
    }

    public static int GetInt32(this IDesignerApplicationSettings settings, SettingName name, int defaultValue = int.MinValue)
    {
      SettingValue value;
      if (!settings.TryGetValue(name, out value))
      {
        return defaultValue;
      }
      // When IntValue is int.MinValue, the string form is tried instead. For example, StringValue
      // "42" gives 42, while "abc" fails to parse and falls through to return int.MinValue.
      if (value.IntValue == int.MinValue && value.StringValue != null)
      {
        int result;
        if (Int32.TryParse(value.StringValue, out result))
        {
          return result;
        }
      }
      return value.IntValue;
    }

    public static string GetString(this IDesignerApplicationSettings settings, SettingName name)
    {
      SettingValue value;
      if (!settings.TryGetValue(name, out value))
      {
        return null;
      }
      return value.StringValue;
    }

    public static T GetEnum<T>(this IDesignerApplicationSettings settings, SettingName name, T defaultValue) where T : struct
    {
      T value;
      // A missing setting reaches the parse as null. When parsing does not succeed, defaultValue
      // is returned.
      if (Enum<T>.TryParse(settings.GetString(name), true, out value))
      {
        return value;
      }
      return defaultValue;
    }

    internal static IDictionary<SettingName, SettingValue> Set(this IDictionary<SettingName, SettingValue> settings, SettingValue value)
    {
      // The entry is keyed by the value's own Name, so the key and the stored Name agree.
      settings[value.Name] = value;
      return settings;
    }

    internal static IDictionary<SettingName, SettingValue> Set(this IDictionary<SettingName, SettingValue> settings, SettingName name, string value)
    {
      settings[name] = new SettingValue(name) { StringValue = value };
      return settings;
    }

    internal static IDictionary<SettingName, SettingValue> Set(this IDictionary<SettingName, SettingValue> settings, SettingName name, int value)
    {
      settings[name] = new SettingValue(name) { IntValue = value };
      return settings;
    }

    internal static IDictionary<SettingName, SettingValue> Set(this IDictionary<SettingName, SettingValue> settings, SettingName name, bool value)
    {
      settings[name] = new SettingValue(name) { IntValue = value ? 1 : 0 };
      return settings;
    }
  }
}
