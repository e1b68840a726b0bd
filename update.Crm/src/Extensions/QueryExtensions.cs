/*
 * Helpers for query commands and statements. ExecuteSingle runs a query capped at one row.
 * AddAssociatedOutputFields adds schema-related fields to the requested ones in two passes. The
 * first pass records, for each output field, which extra field ids belong beside it and with what
 * bias. The second pass inserts the missing ones at computed positions and marks each with an
 * AutoAdded attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Data;
using update.Lib;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Extensions
{
    public static class QueryExtensions
    {
        public static IBusinessObject ExecuteSingle(this IQueryCommand query, IServiceLocator services)
        {
            if (query == null) throw new ArgumentNullException("query");
            // This overwrites MaxRows on the caller's own query object before executing it.
            query.MaxRows = 1;
            return query.Execute(services).TryGetFirstBusinessObject();
        }

        public static IQueryStatement AddAssociatedOutputFields(this IQueryStatement statement, IServiceLocator services, bool disableAutoAddArrayFields)
        {
            
            // Field metadata is resolved through the info area of the node that each output
            // field's alias points to.
            var databaseSchema = services.Get<IDatabaseSchema>();

            var outFields = statement.OutputFields;
            IList<AssociatedFields> associatedFields = null;
            foreach (var outputField in outFields)
            {
                var alias = outputField.Alias;
                var node = statement.At(alias);
                var infoArea = databaseSchema[node.InfoAreaId];
                var field = infoArea[outputField.FieldId];
                // A field with a parent catalog gets its parent field placed directly in front of
                // it (Bias -1).
                if (field.HasParentCatalog())
                {
                    if (associatedFields == null)
                        associatedFields = new List<AssociatedFields>();
                    associatedFields
                        .Add(new AssociatedFields
                        {
                            Bias = -1,
                            AssociatedTo = outputField,
                            FieldIds = new[] { field.CatalogParentFieldId }
                        });
                }
                // Array companion fields are placed after the field (Bias 0);
                // disableAutoAddArrayFields suppresses only these, not catalog parents.
                if (field.FieldArrayFieldIds != null && !disableAutoAddArrayFields)
                {
                    if (associatedFields == null)
                        associatedFields = new List<AssociatedFields>();
                    associatedFields
                        .Add(new AssociatedFields
                        {
                            Bias = 0,
                            AssociatedTo = outputField,
                            FieldIds = field.FieldArrayFieldIds,
                        });
                }
            }
            if (associatedFields == null)
                return statement;
            // Insertions wait until the scan is over, so outFields is not modified while it is
            // being enumerated.
            foreach (var associatedField in associatedFields)
            {
                var outputField = associatedField.AssociatedTo;
                var alias = outputField.Alias;
                // The position is looked up again for each entry because earlier insertions may
                // have shifted it.
                var offset = outFields.IndexOf(outputField);
                Assumes.IsTrue(offset >= 0);
                // Example: for [A, B] where B's parent catalog field is P, offset 1 becomes 0 and
                // ++offset inserts P at 1, giving [A, P, B]. Array fields X and Y of B with bias 0
                // go to 2 and 3, giving [A, B, X, Y].
                offset = offset + associatedField.Bias;
                foreach (var fieldId in associatedField.FieldIds)
                {
                    var field = outFields.FirstOrDefault(o => o.Alias == alias && o.FieldId == fieldId);
                    // A field already output under the same alias is skipped without advancing
                    // offset, so later ids still land right after the last inserted one.
                    if (field != null) continue;
                    var newField = new QueryField(alias, fieldId);
                    newField.Attributes.Add("AutoAdded", "1");
                    outFields.Insert(++offset, newField);
                }
            }
            return statement;
        }

        /// <summary>
        /// One pending insertion: the output field it targets, the field ids to add, and the bias
        /// applied to the target's index.
        /// </summary>
        private class AssociatedFields
        {
            public int Bias { get; set; }
            public IQueryField AssociatedTo { get; set; }
            public int[] FieldIds { get; set; }
        }
    }
}
