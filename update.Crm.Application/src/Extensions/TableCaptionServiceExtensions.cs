using System;
using System.Globalization;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
  /// <summary>
  /// Extension methods for <see cref="ITableCaptionService"/>.
  /// </summary>
  public static class TableCaptionServiceExtensions
  {
    /// <summary>
    /// Creates a table caption builder instance using the the list of configuration names provided,
    /// in the specified order, continuing until the first that exists is loaded. Other than the first
    /// table caption found, no further captions are loaded.
    /// An exception is raised if no table caption is able to be loaded via these configuration names.
    /// </summary>
    /// <param name="service">The service instance.</param>
    /// <param name="tableCaptionNames">An ordered list of names to use for creating a caption builder. Only the first caption found is used.</param>
    /// <returns>An initialized table caption builder, never <c>null</c>. </returns>
    [NotNull]
    public static ITableCaptionBuilder CreateBuilder(this ITableCaptionService service,
      params string[] tableCaptionNames)
    {
      // Delegates to the nullable variant and turns a null result into an exception listing every
      // name tried.
      var builder = TryCreateBuilder(service, tableCaptionNames);
      if (builder == null)
      {
        // Invariant culture keeps the message text independent of the current UI culture.
        var msg = string.Format(CultureInfo.InvariantCulture,
        "Failed to create table caption builder! The table caption(s) {0} does not exist.",
        string.Join(",", tableCaptionNames));

        throw new ArgumentException(msg);
      }

      return builder;
    }

    /// <summary>
    /// Creates a table caption builder instance using the the list of configuration names provided,
    /// in the specified order, continuing until the first that exists is loaded. Other than the first
    /// table caption found, no further captions are loaded.
    /// </summary>
    /// <param name="service">The service instance.</param>
    /// <param name="tableCaptionNames">An ordered list of names to use for creating a caption builder. Only the first caption found is used.</param>
    /// <returns>An initialized table caption builder or <c>null</c> if the caption could not be loaded. </returns>
    [CanBeNull]
    public static ITableCaptionBuilder TryCreateBuilder(this ITableCaptionService service, params string[] tableCaptionNames)
    {
      // The service picks the first existing name in order; later names are never loaded even if
      // they exist.
      var caption = service.GetConfigurationUnit(tableCaptionNames);
      if (caption == null)
        return null;

      var builder = service.CreateBuilder();
      builder.TableCaption = caption;
      return builder;
    }

    /// <summary>
    /// Creates a table caption builder instance using the the list of configuration names provided,
    /// in the specified order, continuing until the first that exists is loaded. Other than the first
    /// table caption found, no further captions are loaded.
    /// An exception is raised if no table caption is able to be loaded via these configuration names.
    /// </summary>
    /// <param name="service">The service instance.</param>
    /// <param name="tableCaptionNames">An ordered list of names to use for creating a caption builder. Only the first caption found is used.</param>
    /// <returns>An initialized table caption builder, never <c>null</c>. </returns>
    [NotNull]
    public static ITableCaptionBuilder CreateBuilder(this ITableCaptionService service,
      System.Collections.Generic.IEnumerable<string> tableCaptionNames)
    {
      // Same contract as the params overload; the sequence is enumerated twice, once for lookup
      // and once for the message.
      var builder = TryCreateBuilder(service, tableCaptionNames);
      if (builder == null)
      {
        var msg = string.Format(CultureInfo.InvariantCulture,
        "Failed to create table caption builder! The table caption(s) {0} does not exist.",
        string.Join(",", tableCaptionNames));

        throw new ArgumentException(msg);
      }

      return builder;
    }

    /// <summary>
    /// Creates a table caption builder instance using the the list of configuration names provided,
    /// in the specified order, continuing until the first that exists is loaded. Other than the first
    /// table caption found, no further captions are loaded.
    /// </summary>
    /// <param name="service">The service instance.</param>
    /// <param name="tableCaptionNames">An ordered list of names to use for creating a caption builder. Only the first caption found is used.</param>
    /// <returns>An initialized table caption builder or <c>null</c> if the caption could not be loaded. </returns>
    [CanBeNull]
    public static ITableCaptionBuilder TryCreateBuilder(this ITableCaptionService service, System.Collections.Generic.IEnumerable<string> tableCaptionNames)
    {
      // Returns null without creating a builder when no caption exists, so callers must check the
      // result.
      var caption = service.GetConfigurationUnit(tableCaptionNames);
      if (caption == null)
        return null;

      var builder = service.CreateBuilder();
      builder.TableCaption = caption;
      return builder;
    }

    /// <summary>
    /// Creates a table caption builder instance using the specified configuration query definition'.
    /// </summary>
    /// <param name="service">The service instance.</param>
    /// <param name="tableCaption">The table caption to use when creating a table caption builder.</param>
    /// <returns>An initialized table caption builder, never <c>null</c>. </returns>
    [NotNull]
    public static ITableCaptionBuilder CreateBuilder(this ITableCaptionService service,
      [NotNull] update.Configuration.Contracts.TableCaption tableCaption)
    {
      // Unlike the name-based overloads, a null caption is a caller error rather than a not-found
      // case.
      if (tableCaption == null)
        throw new ArgumentNullException(nameof(tableCaption));

      // A builder is only handed out after its caption is assigned, so callers never see an
      // uninitialized builder.
      var builder = service.CreateBuilder();
      builder.TableCaption = tableCaption;
      return builder;
    }
  } // class
} // namespace
