/*
 * Turns a sequence of business-object templates into one query statement. The first template's
 * info area becomes the root, with its output and sort fields, and each later template is joined
 * to that same root node through Plus. An empty sequence yields a statement with no root.
 */
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Data;

namespace update.Crm.Extensions
{
    public static class BusinessObjectTemplateExtensions
    {
        public static IQueryStatement ToQueryStatement(this IEnumerable<BusinessObjectTemplate> templates)
        {
            var statement = new QueryStatement();

            BusinessObjectTemplate template = templates.FirstOrDefault();
            if (template == null)
                return statement;

            IQueryNode query = statement
                .From(template.InfoArea.InfoAreaId)
                .Select(template.OutputFields)
                .OrderBy(template.SortFields);

            foreach (BusinessObjectTemplate template2 in templates.Skip(1))
            {
                query.Plus(template2.InfoArea.InfoAreaId)
                    .Select(template2.OutputFields)
                    .OrderBy(template2.SortFields);
            }

            return statement;
        }
    }
}
