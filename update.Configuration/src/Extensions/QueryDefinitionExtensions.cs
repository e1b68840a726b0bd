using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Extensions
{
    /// <summary>Defines extension methods for <see cref="QueryDefinition" />.</summary>
    public static class QueryDefinitionExtensions
    {
        /// <summary>Gets the enumeration of all nodes of a <see cref="QueryDefinition" />. </summary>
        /// <param name="query">The query.</param>
        /// <returns>The filter nodes.</returns>
        [NotNull]
        public static IEnumerable<QueryNode> Nodes(this QueryDefinition query)
        {
            // A null query or root node yields an empty array, so callers can always enumerate the
            // result.
            return query != null && query.RootNode != null
                ? query.RootNode.Nodes()
                : new QueryNode[0];
        }
    }
}
