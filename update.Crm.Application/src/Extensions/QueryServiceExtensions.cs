namespace update.Crm.Extensions
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using update.Crm.Contracts.Data;
  using update.Crm.Contracts.Services;
  using update.Lib.Contracts.Annotations;

  /// <summary>
  /// Extension methods that simplifies working with <see cref="IQueryService"/>
  /// e.g. through commands <see cref="IReadQueryCommand"/> and <see cref="ISaveQueryCommand"/>.
  /// </summary>
  public static class QueryServiceExtensions
  {
    /// <summary>
    /// Reads the specified query, that can either be a local or global,
    /// by using its <see cref="System.Uri"/>.
    /// </summary>
    /// <param name="queryService">A query service instance.</param>
    /// <param name="uri">The <see cref="System.Uri"/> of query resource to read.</param>
    /// <returns>A query command; never <c>null</c>.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
      Justification = "We really do NOT want to extend 'ICommandProvider' with a 'Read' method!")]
    public static IQueryCommand Read(this IQueryService queryService, [NotNull] Uri uri)
    {
      if (uri == null)
        throw new ArgumentNullException("uri");

      // A fresh command is created per call, so callers never share command state.
      var cmd = queryService.CreateCommand<IReadQueryCommand>();
      cmd.Uri = uri;
      return cmd.Execute();
    }
    
    /// <summary>
    /// Reads the specified query, that can either be a local (if a 
    /// plain 'name' is supplied) or global query (as a URL), e.g. by
    /// using the a URL like: '/DL/query/MyQuery'.
    /// </summary>
    /// <param name="queryService">A query service instance.</param>
    /// <param name="name">The name or URL of the query to read.</param>
    /// <returns>A query command; never <c>null</c>.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
      Justification = "We really do NOT want to extend 'ICommandProvider' with a 'Read' method!")]
    [SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallSystemUriOverloads")]
    public static IQueryCommand Read(this IQueryService queryService, [NotNull] string name)
    {
      if (name == null)
        throw new ArgumentNullException("name");

      var cmd = queryService.CreateCommand<IReadQueryCommand>();
      // A string that parses as a URI is read as a global query; anything else is treated as a
      // local query name.
      if (update.Lib.UriTools.IsUri(name))
        cmd.Uri = new Uri(name, UriKind.Absolute);
      else
        cmd.Name = name;
      return cmd.Execute();
    }

    /// <summary>
    /// Saves the specified query, using a safe algorithm
    /// that determines the kind of operation to use, and
    /// returns the <see cref="System.Uri"/> for the query,
    /// which can then be used later for a read operation.
    /// </summary>
    /// <param name="queryService">A query service instance.</param>
    /// <param name="queryCommand">The query command with data to save.</param>
    /// <returns>The <see cref="Uri"/> of the query.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
      Justification = "We really do NOT want to extend 'ICommandProvider' with a 'Save' method!")]
    public static Uri Save(this IQueryService queryService, IQueryCommand queryCommand)
    {
      // Fails before a command is created, so no half-initialized save command is executed.
      if (queryCommand == null) throw new ArgumentNullException("queryCommand");
      var cmd = queryService.CreateCommand<ISaveQueryCommand>();
      cmd.QueryCommand = queryCommand;
      cmd.Execute();
      // The URI is only available after Execute, so this read must stay after the execute call.
      return cmd.Uri;
    }

    /// <summary>
    /// Saves the specified query, using a safe algorithm that 
    /// determines the kind of operation to use, and returns
    /// the <see cref="System.Uri"/> for the query, which can then
    /// be used later for a read operation.
    /// </summary>
    /// <param name="queryService">A query service instance.</param>
    /// <param name="queryCommand">The query command with data to save.</param>
    /// <returns>The <see cref="Uri"/> of the query.</returns>
    [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters",
      Justification = "We really do NOT want to extend 'ICommandProvider' with a 'Save' method!")]
    public static Uri SaveFilter(this IQueryService queryService, IQueryCommand queryCommand)
    {
      if (queryCommand == null) throw new ArgumentNullException("queryCommand");
      var cmd = queryService.CreateCommand<ISaveQueryCommand>();
      cmd.QueryCommand = queryCommand;
      // Identical to Save except for this flag, which marks the saved query as a filter.
      cmd.IsFilter = true;
      cmd.Execute();
      return cmd.Uri;
    }
  }
}
