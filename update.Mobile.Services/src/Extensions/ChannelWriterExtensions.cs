#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Web;

using update.Lib.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

#endregion

namespace update.Mobile.Services.Extensions
{

/// <summary>
/// Provides extensionmethods for object of type <see cref="IChannelWriter"/>.
/// </summary>
internal static class ChannelWriterExtensions
{

  // PUBLIC METHODS

  #region WriteMethods

  /// <summary>
  /// Write a language uid to the stream.
  /// </summary>
  /// <param name="writer">Channelwriter to write to stream.</param>
  /// <param name="language">Language to write.</param>
  public static void Write(this IChannelWriter writer, LanguageUid language)
  {
    // A non-negative number is written as plain invariant digits; otherwise the language is
    // identified by its code with an "M" prefix, e.g. "M" + code.
    if (language.No >= 0 )
    {
      writer.Write(language.No.ToString(CultureInfo.InvariantCulture));
    }
    else
    {
      writer.Write("M" + language.Code);
    }
  }

  /// <summary>
  /// Write a fault to the stream.
  /// </summary>
  /// <param name="writer">Channelwriter to write to stream.</param>
  /// <param name="error">Error to write.</param>
  /// <param name="itemName">Name of array item.</param>
  public static void Write(this IChannelWriter writer, Fault error, string itemName = null)
  {
    // The reader depends on this fixed element order, so any field added here must be added at the
    // same position on the reading side.
    writer.WriteArrayStart(itemName);
    writer.Write(error.Domain);
    writer.Write(error.Severity);
    writer.Write(error.UserText);
    writer.Write(error.Text);
    writer.Write(error.Code);
    writer.Write(error.RecordIdentification);
    writer.Write(error.FieldId);
    writer.Write(error.Details);

    // A parent fault nests as an inner array, recursing until a fault has no parent; the null
    // keeps the slot count constant.
    if (error.ParentError != null)
    {
      Write(writer, error.ParentError);
    }
    else
    {
      writer.WriteNull();
    }

    writer.Write(error.AdditionalInfo);
    // Local server time, formatted with the current culture.
    writer.Write(DateTime.Now.ToString());
    // Outside a request or without session state, a null keeps the session slot in place.
    if ((HttpContext.Current != null) && (HttpContext.Current.Session != null))
    {
      writer.Write(HttpContext.Current.Session.SessionID);
    }
    else
    {
      writer.WriteNull();
    }

    writer.WriteArrayEnd();
  }

  /// <summary>
  /// Write a complex object to the stream.
  /// </summary>
  /// <param name="writer">Channelwriter to write to stream.</param>
  /// <param name="complexValue">Complex value to write.</param>
  [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
  public static void WriteComplexType(this IChannelWriter writer, object complexValue)
  {
    // Fields are written before properties; any nested non-simple value is written as an unnamed
    // inner element instead of a named entry.
    writer.WriteElementStart(null);

    foreach (var field in complexValue.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
    {
      var value = field.GetValue(complexValue);
      // A null field or property value is written as a named entry.
      if (IsSimpleType(value))
      {
        WriteSimpleValue(writer, field.Name, value);
        continue;
      }

      WriteComplexType(writer, value);
    }

    foreach (var property in complexValue.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
    {
      // Write-only properties are skipped; indexed properties would still fail in GetValue with a
      // null index.
      if (property.CanRead == false)
      {
        continue;
      }

      var value = property.GetValue(complexValue, null);

      if (IsSimpleType(value))
      {
        WriteSimpleValue(writer, property.Name, value);
        continue;
      }

      WriteComplexType(writer, value);
    }

    writer.WriteElementEnd();
  }


  #region PRIVATE METHODS

  private static void WriteSimpleValue(IChannelWriter writer, string valueName, object value)
  {
    // WriteObject would turn these into current-culture text, so they are written as numbers.
    if (value is short || value is double || value is decimal)
    {
      writer.Write(valueName, Convert.ToDouble(value, CultureInfo.InvariantCulture));
      return;
    }
    writer.WriteObject(valueName, value);
  }

  [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
  private static bool IsSimpleType(object value)
  {
    if (value == null) return true;
    var type = value.GetType();
    // Only exact types match, so int? values box to int.
    if (type == typeof(string)) return true;
    if (type == typeof(int)) return true;
    if (type == typeof(short)) return true;
    if (type == typeof(double)) return true;
    if (type == typeof(decimal)) return true;
    if (type == typeof(long)) return true;
    if (type == typeof(bool)) return true;
    if (type == typeof(DateTime)) return true;
    if (value is Enum) return true;
    return false;
  }

  #endregion

  #endregion

}

}
