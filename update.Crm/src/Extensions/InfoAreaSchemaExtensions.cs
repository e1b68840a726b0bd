/*
 * Lookup helpers on an info area schema. They cover linked info areas with default arguments, a
 * name-to-field lookup that returns null instead of failing, and three lazy iterators. The
 * iterators map field ids to related field ids: catalog parents, associated fields and field-array
 * members. Each iterator returns nothing for a null input and indexes the schema by each id in
 * turn.
 */
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
    public static class InfoAreaSchemaExtensions
    {
        public static ILinkSchema GetLinkedInfoArea(this IInfoAreaSchema infoAreaSchema, string infoAreaId)
        {
            // Rights checking is on by default, and -1 is passed as the middle argument in both
            // overloads.
            return infoAreaSchema.GetLinkedInfoArea(infoAreaId, -1, true);
        }

        public static ILinkSchema GetLinkedInfoArea(this IInfoAreaSchema infoAreaSchema, string infoAreaId, bool checkRights)
        {
            return infoAreaSchema.GetLinkedInfoArea(infoAreaId, -1, checkRights);
        }

        public static IEnumerable<int> GetParentFieldIds(this IInfoAreaSchema infoAreaSchema, IEnumerable<int> fieldIds)
        {
            if (fieldIds == null)
            {
                yield break;
            }

            foreach (int fieldId in fieldIds)
            {
                IFieldSchema fieldSchema = infoAreaSchema[fieldId];
                // Only catalog fields that have a parent catalog contribute, one parent id each.
                // Duplicates are not removed, so two fields with the same parent yield that parent
                // twice.
                if (fieldSchema.IsCatalog() && fieldSchema.HasParentCatalog())
                {
                    yield return fieldSchema.CatalogParentFieldId;
                }
            }
        }

        public static IEnumerable<int> GetAssociatedFieldIds(this IInfoAreaSchema infoAreaSchema, IEnumerable<int> fieldIds)
        {
            if (fieldIds == null)
            {
                yield break;
            }

            foreach (int fieldId in fieldIds)
            {
                IFieldSchema fieldSchema = infoAreaSchema[fieldId];

                // A negative AssociatedFieldId is skipped.
                if (fieldSchema.AssociatedFieldId >= 0)
                {
                    yield return fieldSchema.AssociatedFieldId;
                }
            }
        }

        public static IEnumerable<int> GetFieldArrayFieldIds(this IInfoAreaSchema infoAreaSchema, ICollection<int> fieldIds)
        {
            if (fieldIds == null)
            {
                yield break;
            }

            // Ids are gathered into this list during the whole scan and yielded only afterwards,
            // so output begins after every input id has been checked.
            var additionalFieldIds = new List<int>();

            foreach (int fieldId in fieldIds)
            {
                IFieldSchema fieldSchema = infoAreaSchema[fieldId];

                // Only the field listed first in its own FieldArrayFieldIds is considered, so each
                // array is handled once, through that leading field. When it passes, the whole
                // array, leading field included, is appended.
                if (fieldSchema.FieldArrayFieldIds != null && fieldSchema.FieldArrayFieldIds[0] == fieldSchema.FieldId)
                {
                    bool allIncluded = true;
                    for (int i = 1; i < fieldSchema.FieldArrayFieldIds.Length; i++)
                    {
                        if (fieldIds.Any(f => f == fieldSchema.FieldArrayFieldIds[i]))
                        {
                            allIncluded = false;
                        }
                    }

                    if (allIncluded)
                    {
                        additionalFieldIds.AddRange(fieldSchema.FieldArrayFieldIds);
                    }
                }
            }

            foreach (int fieldId in additionalFieldIds)
            {
                yield return fieldId;
            }
        }

        [CanBeNull]
        public static IFieldSchema GetFieldOrDefault(this IInfoAreaSchema schema, string fieldName)
        {
            // The lookup takes two steps, name to id and then id to schema, and a miss in either
            // step returns null.
            if (schema.TryGetFieldId(fieldName, out int fieldId))
            {
                if (schema.TryGetField(fieldId, out IFieldSchema fieldSchema))
                {
                    return fieldSchema;
                }
            }

            return null;
        }
    }
}
