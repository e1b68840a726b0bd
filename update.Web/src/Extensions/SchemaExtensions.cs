/*
 * Writes an info area schema to a channel writer: a few header values, then a fields array, a
 * links array and a keys array. Each field, link, key and key field is an unnamed positional
 * array, so the order and count of writes form the layout a reader indexes into. Absent parts of a
 * field (link, field array ids, telephone details) are written as null in their slot, so later
 * positions do not shift. The current CRM session is fetched once and used to build number formats
 * for numeric fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts.Schema;
using update.Web.Base.Contracts.Channels;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Crm;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Web.Base.Extensions;
using update.Crm.Contracts;
using update.Crm.Schema;

namespace update.Web.Extensions
{
    internal static class SchemaExtensions
    {
        public static void Feed(this IInfoAreaSchema infoAreaSchema, IChannelWriter writer)
        {
            writer.WriteElementStart("InfoArea");
            writer.Write("infoAreaId", infoAreaSchema.InfoAreaId);
            // hasPlausibilityTrigger is written only when true, while isVirtualInfoArea is always
            // written.
            if (infoAreaSchema.HasPlausibilityTrigger)
            {
                writer.Write("hasPlausibilityTrigger", infoAreaSchema.HasPlausibilityTrigger);
            }
            writer.Write("isVirtualInfoArea", infoAreaSchema.IsVirtualInfoArea);

            // Fetched once before the loop and reused for every numeric field's number format.
            ICrmBaseSession session = Session.Current.Get<ICrmBaseSession>();

            writer.WriteArrayStart("fields");
            foreach (IFieldSchema fieldSchema in infoAreaSchema.Fields)
            {
                // The positional layout per field is id, length, data type character, name, label,
                // must-field, catalog, associated field, rights, attributes, format, category and
                // base field id. Then come aggregatable, numeric, three number-format slots, link,
                // field array ids, telephone details, joined info area and joined field.
                writer.WriteArrayStart("Field");

                writer.Write(fieldSchema.FieldId);
                writer.Write(fieldSchema.Length);
                // The data type is narrowed to its low byte and written as a one-character string,
                // e.g. a value of 65 is written as "A".
                writer.Write(((char)(byte)fieldSchema.DataType).ToString());
                writer.Write(fieldSchema.Name);
                writer.Write(fieldSchema.Label);
                writer.Write(fieldSchema.MustField);
                writer.Write(fieldSchema.CatalogNo);
                writer.Write(fieldSchema.AssociatedFieldId);
                writer.Write((int)fieldSchema.Rights);
                writer.Write((int)fieldSchema.Attributes);
                writer.Write((int)fieldSchema.Format);
                writer.Write((int)fieldSchema.Category);
                writer.Write(fieldSchema.FieldIdBase);
                writer.Write(fieldSchema.CanBeAggregated());

                bool isNumeric = fieldSchema.IsNumeric();
                writer.Write(isNumeric);

                NumberFormatInfo numberFormatInfo = isNumeric
                    ? SchemaTools.CreateNumberFormatInfo(session, fieldSchema)
                    : null;

                // Non-numeric fields, or a null format, get 0 and two empty strings, so the three
                // slots are always filled.
                writer.Write(numberFormatInfo != null ? numberFormatInfo.NumberDecimalDigits : 0);
                writer.Write(numberFormatInfo != null ? numberFormatInfo.NumberGroupSeparator : string.Empty);
                writer.Write(numberFormatInfo != null ? numberFormatInfo.NumberDecimalSeparator : string.Empty);

                ILinkFieldSchema link = fieldSchema.Link;
                if (link != null)
                {
                    // The link array holds the destination info area and link id, then a
                    // linkFields array only when Fields is not null, so its length varies.
                    writer.WriteArrayStart("link");
                    writer.Write(link.DestinationInfoAreaId);
                    writer.Write(link.LinkId);
                    if (link.Fields != null)
                    {
                        writer.WriteArrayStart("linkFields");
                        foreach (DataModelLinkField linkField in link.Fields)
                        {
                            writer.WriteArrayStart("linkField");
                            writer.Write(linkField.SourceFieldId);
                            writer.Write(linkField.TargetFieldId);
                            // TargetValue is appended only when present, so a linkField array has
                            // two or three entries.
                            if (linkField.TargetValue != null)
                                writer.Write(linkField.TargetValue);
                            writer.WriteArrayEnd();
                        }
                        writer.WriteArrayEnd();
                    }
                    writer.WriteArrayEnd();
                }
                else
                {
                    writer.WriteNull();
                }

                if (fieldSchema.FieldArrayFieldIds != null)
                {
                    writer.WriteArray("fieldArrayFieldIds", fieldSchema.FieldArrayFieldIds);
                }
                else
                {
                    writer.WriteNull();
                }

                if (fieldSchema.TelephoneDetails != null)
                {
                    TelephoneFieldSchemaDetails details = fieldSchema.TelephoneDetails;
                    writer.WriteArrayStart("telephoneDetails");
                    writer.Write(details.CountryCodeFieldId);
                    writer.Write(details.AreaCodeFieldId);
                    writer.Write(details.TelephoneFieldId);
                    writer.Write(details.ExtensionFieldId);
                    writer.Write(details.PrefixInfoAreaId);
                    writer.Write(details.TelephoneInfoAreaId);
                    writer.Write((int)details.Flags);
                    writer.WriteArrayEnd();
                }
                else
                {
                    writer.WriteNull();
                }

                // The joined info area and joined field id close each row and are always written.
                writer.Write(fieldSchema.JoinedInfoAreaId);
                writer.Write(fieldSchema.JoinedFieldId);

                writer.WriteArrayEnd();
            }

            writer.WriteArrayEnd();

            // No links array is written when GetLinkedInfoAreas returns null, unlike the fields
            // array, which is always present.
            IEnumerable<ILinkSchema> linkedInfoAreas = infoAreaSchema.GetLinkedInfoAreas(true);
            if (linkedInfoAreas != null)
            {
                // links
                writer.WriteArrayStart("links");
                foreach (ILinkSchema linkedInfoArea in linkedInfoAreas)
                {
                    // Filter links, record-relation links and links carrying the HideInUI flag are
                    // skipped. The rest are written with link and relation types as enum text and
                    // flags as an integer.
                    if (linkedInfoArea.LinkType == InfoAreaLinkType.Filter)
                        continue;

                    if (linkedInfoArea.RelationType == InfoAreaRelationType.RecordRelation)
                        continue;

                    if ((linkedInfoArea.Flags & InfoAreaLinkFlags.HideInUI) == InfoAreaLinkFlags.HideInUI)
                        continue;

                    writer.WriteArrayStart("link");
                    writer.Write(linkedInfoArea.LinkId);
                    writer.Write(linkedInfoArea.LinkType.ToString());
                    writer.Write(linkedInfoArea.DestinationInfoAreaId);
                    writer.Write(linkedInfoArea.RelationType.ToString());
                    writer.Write((int)linkedInfoArea.Flags);
                    writer.WriteArrayEnd();
                }
                writer.WriteArrayEnd();
            }

            // keys
            IKeySchemaCollection keys = infoAreaSchema.Keys;
            // Null Keys leaves the keys array out. Each key is written as its id, auto-number flag
            // and key type as an integer, then its fields array or null.
            if (keys != null)
            {
                writer.WriteArrayStart("keys");
                foreach (IKeySchema keySchema in keys)
                {
                    writer.WriteArrayStart("KeySchema");
                    writer.Write(keySchema.KeyId);
                    writer.Write(keySchema.IsAutoNumbered);
                    writer.Write((int)keySchema.KeyType);
                    IList<KeyFieldSchema> fields = keySchema.Fields;
                    if (fields != null)
                    {
                        writer.WriteArrayStart("fields");
                        foreach (KeyFieldSchema keyFieldSchema in fields)
                        {
                            writer.WriteArrayStart("KeyFieldSchema");
                            writer.Write(keyFieldSchema.FieldId);
                            writer.Write((int)keyFieldSchema.KeyFieldType);
                            writer.WriteArrayEnd();
                        }
                        writer.WriteArrayEnd();
                    }
                    else
                    {
                        writer.WriteNull();
                    }
                    writer.WriteArrayEnd();
                }
                writer.WriteArrayEnd();
            }

            writer.WriteElementEnd();
        }
    }
}
