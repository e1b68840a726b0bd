/*
 * Writes a database value as an XML attribute. DateTime values are converted to UTC in XML date
 * format, and any other value is written through its ToString.
 */
#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration.Entities;

#endregion

namespace update.Configuration.Extensions
{
    /// <summary>
    /// XmlWriter extensions used by Configuration.
    /// </summary>
    static class XmlWriterExtensions
    {
        /// <summary>
        /// The caller must have an element open and must call this before writing that element's
        /// content.
        /// </summary>
        public static void WriteDatabaseAttributeValue(this XmlWriter writer, string attributeName, object value)
        {
            writer.WriteStartAttribute(attributeName);
            if (value == null)
                return;

            if (value is DateTime)
                writer.WriteString(XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc));
            else
                writer.WriteString(value.ToString());
            writer.WriteEndAttribute();
        }
    }
}
