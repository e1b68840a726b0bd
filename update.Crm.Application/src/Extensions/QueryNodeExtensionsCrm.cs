/*
 * Applies configured filters to a query node. The string overload first looks for a Filter unit
 * under the node's info area id, using the name with the info-area prefix trimmed. If none is
 * found, it looks for a QueryDefinition under the full name. The unit it finds goes to the
 * QueryDefinition overload, which converts it into a query command and applies that command's root
 * node to the target node. A null filter or name changes nothing.
 */
namespace update.Crm.Extensions
{
  using update.Configuration.Extensions;
  using update.Crm.Contracts;
  using update.Crm.Contracts.Data;
  using update.Crm.Contracts.Schema;
  using update.Lib.Contracts.Annotations;
  using update.Lib.Contracts.Collections;
  using update.Lib.Extensions;

  /// <summary>
  /// Extension methods for an instance of <see cref="IQueryNode"/>
  /// </summary>
  public static class QueryNodeExtensionsCrm
  {
    public static void ApplyFilter(this IQueryNode applyToNode, update.Lib.Contracts.Services.IServiceLocator services, update.Configuration.Contracts.QueryDefinition filter)
    {
      // A definition without a root node has no conditions, so it is skipped.
      if (filter == null || filter.RootNode == null)
        return;

      var newQuery = update.Crm.Configuration.QueryDefinitionAdapter.ToQueryCommand(services, filter);

      applyToNode.ApplyFilter(newQuery.Statement.Root);
    }

    public static void ApplyFilter(this IQueryNode applyToNode, update.Lib.Contracts.Services.IServiceLocator services, string filterName)
    {
      if (filterName == null)
        return;

      var sessionService = services.Get<update.Configuration.Contracts.IConfigurationSession>();
      // Names such as "<InfoAreaId>.Name" are looked up by the part after the prefix, because
      // filter units are stored per info area.
      var stripedFilterName = filterName.TrimStart(applyToNode.InfoAreaId + ".");

      // first, try find an info area dependent filter
      var sessionFilter = sessionService.GetUnit<update.Configuration.Contracts.Filter>(applyToNode.InfoAreaId, stripedFilterName);
      if (sessionFilter != null)
      {
        applyToNode.ApplyFilter(services, sessionFilter);
        return;
      }

      // as a last resort, try find an info area *INDEPENDENT* query definition
      var queryDef = sessionService.GetUnit<update.Configuration.Contracts.QueryDefinition>(filterName);
      // If neither lookup finds anything, the node is left unchanged.
      if (queryDef != null)
        applyToNode.ApplyFilter(services, queryDef);
    }
  }
}
