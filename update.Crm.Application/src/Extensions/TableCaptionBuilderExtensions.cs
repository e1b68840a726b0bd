using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
  /// <summary>
  /// Extension methods for models implementing the <see cref="ITableCaptionBuilder"/>.
  /// </summary>
  public static class TableCaptionBuilderExtensions
  {
    /// <summary>
    /// Extend the results of a query corresponding to the query definition
    /// defined for the current table caption, such that a new query containing
    /// the results of extended table caption may be executed afterwards.
    /// </summary>
    /// <param name="builder">A table caption builder instance.</param>
    /// <param name="query">The query command to extend.</param>
    /// <returns>The extended query command.</returns>
    public static IQueryCommand ExtendQuery(this ITableCaptionBuilder builder, IQueryCommand query) =>
      builder.ExtendQuery(query, null);
  } // class
} // namespace
