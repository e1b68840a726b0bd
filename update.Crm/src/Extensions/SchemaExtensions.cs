using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Extensions
{
    /// <summary>
    /// Provides extension methods for working with the schema.
    /// This class or any of its members are not intended for the public API, and are subject to change without notice
    /// </summary>
    public static class SchemaExtensions
    {
        private const FieldAttributes FieldAttributesRep =
            FieldAttributes.AssignedPersons | FieldAttributes.UnAssignedPersons | FieldAttributes.GroupV2;

        private const int ModifiedAtFieldId = 4215;

        /// <summary>
        /// Returns a value indicating if the <see cref="IInfoAreaSchema"/> can be company related.
        /// </summary>
        /// <returns></returns>
        public static bool CanBeCompanyRelated(this IInfoAreaSchema schema)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            int relations = 0;
            IEnumerable<ILinkSchema> links = schema.GetLinkedInfoAreas(false);
            foreach (ILinkSchema linkSchema in links)
            {
                // Counts links with LinkId 0 whose destination is "FI" or "KP" and whose type is
                // ParentChild. Any other link leaves the count unchanged.
                if (linkSchema.LinkId == 0 &&
                    ((linkSchema.DestinationInfoAreaId == "FI" &&
                      linkSchema.LinkType == InfoAreaLinkType.ParentChild) ||
                     (linkSchema.DestinationInfoAreaId == "KP" &&
                      linkSchema.LinkType == InfoAreaLinkType.ParentChild)))
                {
                    relations++;
                }
                // Returns as soon as the second matching link is seen, so the remaining links are
                // not enumerated. Fewer than two matches ends in false, and so does an empty link
                // list.
                if (relations == 2)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the id of the primary key of this info area, or -1 if there is none.
        /// </summary>
        /// <returns></returns>
        public static int GetPrimaryKeyId(this IInfoAreaSchema schema)
        {
            // A null schema is not checked here; GetPrimaryKey throws ArgumentNullException for
            // it.
            IKeySchema keySchema = GetPrimaryKey(schema);
            if (keySchema == null)
            {
                // -1 is the "no primary key" marker, so callers must not treat it as a valid
                // KeyId.
                return -1;
            }
            return keySchema.KeyId;
        }

        /// <summary>
        /// Returns the primary key of this info area, or null if there is none.
        /// </summary>
        /// <returns></returns>
        public static IKeySchema GetPrimaryKey(this IInfoAreaSchema schema)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            // Tests the Primary bit with a mask, so a key that carries other KeyType flags as well
            // still qualifies. The first such key in Keys order wins.
            return schema.Keys.FirstOrDefault((key) => ((key.KeyType & KeyType.Primary) == KeyType.Primary));
        }

        /// <summary>
        /// Gets the phonetic fields for the <see cref="IInfoAreaSchema"/>.
        /// </summary>
        /// <returns></returns>
        public static IList<IFieldSchema> GetPhoneticFields(this IInfoAreaSchema schema)
        {
            if (schema == null)
                throw new ArgumentNullException("schema");
            List<IFieldSchema> phoneticFields = new List<IFieldSchema>();
            // Each key contributes at most one field, but the same field can be added once per key
            // that names it.
            foreach (IKeySchema keySchema in schema.Keys)
            {
                KeyFieldSchema phoneticKeyField = FindPhoneticKeyField(keySchema);
                if (phoneticKeyField != null)
                {
                    // The phonetic field is resolved through the schema indexer by FieldId, so the
                    // result holds schema fields, not key fields.
                    phoneticFields.Add(schema[phoneticKeyField.FieldId]);
                }
            }
            return phoneticFields;
        }

        /// <summary>
        /// Returns the index of the base info area, or the own index if the <see cref="IInfoAreaSchema"/> has no base.
        /// </summary>
        /// <returns></returns>
        internal static int BaseInfoAreaIndex(this IInfoAreaSchema schema)
        {
            // No null check on schema: a null receiver throws NullReferenceException rather than
            // ArgumentNullException.
            if (schema.Base == null)
                return schema.InfoAreaIndex;
            return schema.Base.InfoAreaIndex;
        }

        /// <summary>
        /// Returns the id of the base info area, or the own id if the <see cref="IInfoAreaSchema"/> has no base.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public static string BaseInfoAreaId(this IInfoAreaSchema schema)
        {
            if (schema.Base == null)
                return schema.InfoAreaId;
            return schema.Base.InfoAreaId;
        }

        /// <summary>
        /// Returns the phonetic field only when the key consists of exactly one field and that
        /// field has the Phonetic flag. Returns null for keys with two or more fields, for keys
        /// with no fields, or when the single field is not phonetic.
        /// </summary>
        public static KeyFieldSchema FindPhoneticKeyField(this IKeySchema keySchema)
        {
            KeyFieldSchema phoneticKeyField = null;
            int phoneticKeyFieldCount = 0;
            foreach (KeyFieldSchema keyFieldSchema in keySchema.Fields)
            {
                phoneticKeyFieldCount++;

                // Bails out on the second field, so a phonetic field inside a compound key is
                // never returned.
                if (phoneticKeyFieldCount > 1)
                {
                    return null;
                }

                if ((keyFieldSchema.KeyFieldType & KeyFieldType.Phonetic) != 0)
                {
                    phoneticKeyField = keyFieldSchema;
                }
            }
            return phoneticKeyField;
        }

        public static int GetNumberOfDecimalDigits([NotNull] this IFieldSchema fieldSchema)
        {
            if (fieldSchema == null)
                throw new ArgumentNullException("fieldSchema");
            // Only Numeric fields have decimal digits taken from Format; Long and Short fields
            // always report 0.
            if (fieldSchema.DataType != FieldDataType.Numeric)
                return 0;
            return SchemaTools.GetNumberOfDecimalDigits(fieldSchema.Format);
        }

        /// <summary>
        /// Returns a value indicating if the field is a group attribute
        /// </summary>
        public static bool IsRepGroupField([NotNull] this IFieldSchema repFieldSchema)
        {
            if (repFieldSchema == null)
                throw new ArgumentNullException("repFieldSchema");
            return (repFieldSchema.DataType == FieldDataType.Long &&
                    (repFieldSchema.Attributes & FieldAttributes.GroupV2) == FieldAttributes.GroupV2);
        }

        public static TypeConverterTimeStringType ToTimeStringType([NotNull] this IFieldSchema fieldSchema)
        {
            if (fieldSchema == null)
                throw new ArgumentNullException("fieldSchema");
            // The ModifiedAtFieldId check comes before the format flags, so this field gets the
            // XML variant whatever its Format says. The same ordering is used in ToDateStringType
            // and ToDateStringTypeXml.
            if (fieldSchema.FieldId == ModifiedAtFieldId)
                return TypeConverterTimeStringType.Xml;
            // Xml is tested before WToken, so a format carrying both flags yields the XML variant.
            if ((fieldSchema.Format & FieldFormat.Xml) != 0)
                return TypeConverterTimeStringType.Xml;
            if ((fieldSchema.Format & FieldFormat.WToken) != 0)
                return TypeConverterTimeStringType.Wtoken;
            return TypeConverterTimeStringType.Normal;
        }

        public static TypeConverterDateStringType ToDateStringType([NotNull] this IFieldSchema fieldSchema)
        {
            if (fieldSchema == null)
                throw new ArgumentNullException("fieldSchema");
            if (fieldSchema.FieldId == ModifiedAtFieldId)
                return TypeConverterDateStringType.XmlFormatted;
            if ((fieldSchema.Format & FieldFormat.Xml) != 0)
                return TypeConverterDateStringType.XmlFormatted;
            if ((fieldSchema.Format & FieldFormat.WToken) != 0)
                return TypeConverterDateStringType.WToken;
            return TypeConverterDateStringType.Normal;
        }

        public static TypeConverterDateStringType ToDateStringTypeXml([NotNull] this IFieldSchema fieldSchema)
        {
            if (fieldSchema == null)
                throw new ArgumentNullException("fieldSchema");
            // Here Xml, WToken and ModifiedAtFieldId all map to XmlSchema, and every other field
            // maps to Xml, so this method never returns Normal or WToken.
            if (fieldSchema.FieldId == ModifiedAtFieldId)
                return TypeConverterDateStringType.XmlSchema;
            if ((fieldSchema.Format & FieldFormat.Xml) != 0)
                return TypeConverterDateStringType.XmlSchema;
            if ((fieldSchema.Format & FieldFormat.WToken) != 0)
                return TypeConverterDateStringType.XmlSchema;
            return TypeConverterDateStringType.Xml;
        }

        /// <summary>
        /// Returns a value indicating if the <see cref="IFieldSchema"/> is a catalog (referring a fixed or database catalog)
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool IsCatalog([NotNull] this IFieldSchema fieldSchema)
        {
            // None of the IsX predicates below check for null; a null receiver throws
            // NullReferenceException.
            return fieldSchema.DataType == FieldDataType.Catalog ||
                fieldSchema.DataType == FieldDataType.FixedCatalog;
        }

        /// <summary>
        /// Returns a value indicating if the <see cref="IFieldSchema"/> is a numeric field
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool IsNumeric([NotNull] this IFieldSchema fieldSchema)
        {
            return fieldSchema.DataType == FieldDataType.Long ||
                fieldSchema.DataType == FieldDataType.Short ||
                    fieldSchema.DataType == FieldDataType.Numeric;
        }

        /// <summary>
        /// Returns a value indicating if the <see cref="IFieldSchema"/> is a fixed catalog
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool IsFixedCatalog([NotNull] this IFieldSchema fieldSchema)
        {
            return fieldSchema.DataType == FieldDataType.FixedCatalog;
        }

        /// <summary>
        /// Retuns a value indicating if a catalog has a databoud parent field
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool HasParentCatalog([NotNull] this IFieldSchema fieldSchema)
        {
            // Only database catalogs count; a negative CatalogParentFieldId means no parent, so a
            // fixed catalog is never reported here.
            return fieldSchema.DataType == FieldDataType.Catalog &&
                    fieldSchema.CatalogParentFieldId >= 0;
        }

        /// <summary>
        /// Retuns a value indicating if the fieldSchema is a registered Rep participant
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool IsRepField([NotNull] this IFieldSchema fieldSchema)
        {
            // Any one of AssignedPersons, UnAssignedPersons or GroupV2 is enough, and only Char or
            // Long fields qualify.
            return
                (fieldSchema.DataType == FieldDataType.Char || fieldSchema.DataType == FieldDataType.Long) &&
                    (fieldSchema.Attributes & FieldAttributesRep) > 0;
        }

        /// <summary>
        /// Returns a value indicating if an <see cref="IFieldSchema"/> is a Participant field (in a rep info area).
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool IsParticipantsField([NotNull] this IFieldSchema fieldSchema)
        {
            // Same attribute test as IsRepField but limited to Char, so a Long group field is a
            // rep field but not a participants field.
            return (fieldSchema.DataType == FieldDataType.Char &&
                    (fieldSchema.Attributes & FieldAttributesRep) > 0);
        }

        /// <summary>
        /// Returns a value indicating if an <see cref="IFieldSchema"/> can be aggregated, i.e. is not private.
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool CanBeAggregated([NotNull] this IFieldSchema fieldSchema)
        {
            // Only the Private flag is tested; data type plays no part.
            return (fieldSchema.Attributes & FieldAttributes.Private) == 0;
        }

        /// <summary>
        /// Returns a value indicating if an <see cref="IFieldSchema"/> is a Html field.
        /// </summary>
        /// <param name="fieldSchema">The field schema.</param>
        public static bool IsHtmlField([NotNull] this IFieldSchema fieldSchema)
        {
            return (fieldSchema.DataType == FieldDataType.Char &&
                    (fieldSchema.Attributes & FieldAttributes.Html) > 0);
        }
    }
}
