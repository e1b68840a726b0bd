/*
 * Writes a business object to a channel writer as an element holding its uid and a "values"
 * element of field id to value pairs, and sets a business object's fields from CRUD write fields.
 * Values of fields that the hiding helper masks for the object's info area are written as the
 * hiding mask instead.
 */
using System;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Schema;
using update.Lib;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;
using System.Collections.Generic;
using static update.Web.Channels.CrudChannel;

namespace update.Web.Extensions
{
    public static class BusinessObjectExtensions
    {
        public static void Feed(this IBusinessObject bo, IChannelWriter writer)
        {
            bo.Feed(writer, null);
        }

        /// <summary>
        /// A null element name falls back to "businessObject".
        /// </summary>
        public static void Feed(this IBusinessObject bo, IChannelWriter writer, string elementName)
        {
            if (writer == null)
                throw new ArgumentNullException("writer");

            writer.WriteElementStart(elementName ?? "businessObject");

            bo.Uid.Feed(writer);

            var maskedFields = new List<int>();
            // With no info area, or none listed by the helper, the list stays empty and every real
            // value is written.
            if (bo.InfoArea != null && InfoAreaFieldsHidingHelper.MaskedFields.ContainsKey(bo.InfoArea.InfoAreaId))
                maskedFields.AddRange(InfoAreaFieldsHidingHelper.MaskedFields[bo.InfoArea.InfoAreaId]);

            writer.WriteElementStart("values");
            foreach (var fieldId in bo.FieldIds)
            {
                if (maskedFields.Contains(fieldId))
                    writer.Write(fieldId.ToString(), InfoAreaFieldsHidingHelper.HidingMask);
                else
                    writer.Write(fieldId.ToString(), bo.Get(fieldId));
            }
            writer.WriteElementEnd();

            writer.WriteElementEnd();
        }

        public static void Set(this IBusinessObject bo, IEnumerable<CrudWriteField> fields)
        {
            // Set before any field, so each value below is set under text catalog encoding.
            bo.CatalogValueEncoding = CatalogValueEncoding.Text;
            foreach (var field in fields)
            {
                // Each field's name is resolved through the object's info area into a field id.
                var fieldId = bo.InfoArea.ToFieldId(field.Field);
                bo.Set(fieldId, field.Value);
            }
        }
    }
}
