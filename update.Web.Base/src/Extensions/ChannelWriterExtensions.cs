/*
 * Writes values to an IChannelWriter in four ways: conditional helpers that skip default-looking
 * values, WriteObject overloads that dispatch on the runtime type, WriteArray overloads that wrap
 * a collection in array start and end calls, and WriteFromXml, which replays typed XML whose
 * elements carry a type attribute of object, array, string, number or boolean, or an xsi:nil flag.
 * WriteFromXml and WriteElementFromXml recurse into each other. The XmlReader position is shared
 * state across that recursion: each loop consumes one sibling list together with the parent's
 * closing tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib.Contracts.Exceptions;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Extensions
{
    public static class ChannelWriterExtensions
    {
        /// <summary>
        /// Only null is skipped; an empty string is still written, unlike WriteIfNotEmpty.
        /// </summary>
        public static void WriteIfNotNull(this IChannelWriter writer, string name, string value)
        {
            if (value != null)
            {
                writer.Write(name, value);
            }
        }

        /// <summary>
        /// Only zero is skipped; negative values are written.
        /// </summary>
        public static void WriteIfNotZero(this IChannelWriter writer, string name, int value)
        {
            if (value != 0)
            {
                writer.Write(name, value);
            }
        }

        /// <summary>
        /// Zero is written; only values below zero are skipped, e.g. -1 is dropped and 0 is kept.
        /// </summary>
        public static void WriteIfNotNegative(this IChannelWriter writer, string name, int value)
        {
            if (value >= 0)
            {
                writer.Write(name, value);
            }
        }

        public static void WriteIfNotEmpty(this IChannelWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                writer.Write(name, value);
            }
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue, so only that exact value is skipped.
        /// </summary>
        public static void WriteIfNotMin(this IChannelWriter writer, string name, DateTime value)
        {
            if (value != default(DateTime))
            {
                writer.Write(name, value);
            }
        }

        /// <summary>
        /// False is omitted entirely rather than written as false.
        /// </summary>
        public static void WriteIfTrue(this IChannelWriter writer, string name, bool value)
        {
            if (value)
            {
                writer.Write(name, true);
            }
        }

        /// <summary>
        /// With a null name, each top-level element is named by its "name" attribute, or failing
        /// that by its element name.
        /// </summary>
        public static void WriteFromXml(this IChannelWriter writer, XmlReader xmlReader, WriteToChannelFromXmlOptions options = null)
        {
            WriteFromXml(writer, null, xmlReader, options);
        }

        /// <summary>
        /// Loops until WriteElementFromXml reports that nothing was written, at an EndElement or at
        /// end of input, so one call consumes a whole sibling list. A non-null name is reused for
        /// every element in that list.
        /// </summary>
        public static void WriteFromXml(this IChannelWriter writer, string name, XmlReader xmlReader, WriteToChannelFromXmlOptions options = null)
        {
            bool written;
            do
            {
                written = WriteElementFromXml(writer, name, xmlReader, options);
            } while (written);
        }

        /// <summary>
        /// Returns true after writing one element, or false when the next significant node is an
        /// EndElement or the input is exhausted; in the EndElement case that tag has already been
        /// consumed.
        /// </summary>
        private static bool WriteElementFromXml(IChannelWriter writer, string name, XmlReader xmlReader, WriteToChannelFromXmlOptions options = null)
        {
            XmlNodeType nodeType;
            do
            {
                // Read the next node or return if there's nothing left
                if (!xmlReader.Read())
                {
                    // No more nodes - this is crazy it should have ended on the last EndElement but there you go
                    return false;
                }
                // If the node isn't an element, start again to skip it
                nodeType = xmlReader.NodeType;
            } while (nodeType == XmlNodeType.Whitespace || nodeType == XmlNodeType.XmlDeclaration || nodeType == XmlNodeType.Comment);
            // Any other node type between elements, such as text, is rejected.
            if (nodeType != XmlNodeType.Element)
            {
                // An EndElement here closes the enclosing object or array; returning false ends
                // the caller's loop.
                if (nodeType == XmlNodeType.EndElement)
                {
                    return false;
                }
                throw new XmlException("Element expected instead of " + xmlReader.NodeType);
            }
            // Captured while the reader is still on the element, because after it moves to an
            // attribute IsEmptyElement no longer describes the element.
            var empty = xmlReader.IsEmptyElement;
            // A caller-supplied name wins. Otherwise the "name" attribute overrides the tag, e.g.
            // <item name="id" type="string"> is written as "id".
            if (name == null)
            {
                name = xmlReader.Name;
                if (xmlReader.MoveToAttribute("name"))
                {
                    name = xmlReader.Value;
                }
            }
            // nil is accepted both in the XML Schema instance namespace and unqualified. Only the
            // exact value "true" counts; anything else falls through to the type handling.
            if (xmlReader.MoveToAttribute("nil", XmlSchema.InstanceNamespace) || xmlReader.MoveToAttribute("nil"))
            {
                if (xmlReader.Value == "true")
                {
                    writer.WriteNull(name);
                    // A nil element that has content is skipped up to its matching end tag at the
                    // same depth; otherwise its children would be read as siblings.
                    if (!empty)
                    {
                        xmlReader.MoveToElement();
                        var depth = xmlReader.Depth;
                        while (xmlReader.Read() && !(xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Depth == depth))
                        {
                        }
                    }
                    return true;
                }
            }
            string type;
            if (xmlReader.MoveToAttribute("type"))
            {
                type = xmlReader.Value;
            }
            else
            {
                // The type attribute is required for every element not marked nil="true".
                throw new XmlException("Missing 'type' attribute.");
            }
            switch (type)
            {
                case "object":
                    writer.WriteElementStart(name);
                    // <x type="object"/> has no EndElement, so recursion is skipped; otherwise the
                    // recursive call writes the children and consumes the closing tag.
                    if (!empty)
                    {
                        WriteFromXml(writer, null, xmlReader, options);
                    }
                    writer.WriteElementEnd();
                    break;
                case "array":
                    writer.WriteArrayStart(name);
                    if (!empty)
                    {
                        WriteFromXml(writer, null, xmlReader, options);
                    }
                    writer.WriteArrayEnd();
                    break;
                case "string":
                    var stringValue = xmlReader.ReadString();
                    // The processor applies only to string-typed values, not to names, numbers or
                    // booleans.
                    if (options != null && options.StringProcessor != null)
                    {
                        stringValue = options.StringProcessor(stringValue);
                    }
                    writer.Write(name, stringValue);
                    break;
                case "number":
                    // Parsed as a 32-bit int with the current culture, so "1.5" raises
                    // FormatException and "3000000000" raises OverflowException.
                    var intValue = int.Parse(xmlReader.ReadString());
                    writer.Write(name, intValue);
                    break;
                case "boolean":
                    // bool.Parse accepts "true" or "false" in any letter case and throws on
                    // anything else, including "1".
                    var boolValue = bool.Parse(xmlReader.ReadString());
                    writer.Write(name, boolValue);
                    break;
            }
            return true;
        }

        /// <summary>
        /// Strings, longs, ints and bools keep their native writer overloads, and null becomes
        /// WriteNull. Anything else, e.g. a double or decimal, is written as the text from
        /// ToString.
        /// </summary>
        public static void WriteObject(this IChannelWriter writer, object value)
        {
            var valueString = value as string;
            if (valueString != null)
            {
                writer.Write(valueString);
                return;
            }
            if (value is long)
            {
                writer.Write((long)value);
                return;
            }
            if (value is int)
            {
                writer.Write((int)value);
                return;
            }
            if (value is bool)
            {
                writer.Write((bool)value);
                return;
            }
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.Write(value.ToString()); 
        }

        /// <summary>
        /// Same dispatch as the unnamed overload, but each write carries valueName.
        /// </summary>
        public static void WriteObject(this IChannelWriter writer, string valueName, object value)
        {
            var valueString = value as string;
            if (valueString != null)
            {
                writer.Write(valueName, valueString);
                return;
            }
            if (value is long)
            {
                writer.Write(valueName, (long)value);
                return;
            }
            if (value is int)
            {
                writer.Write(valueName, (int)value);
                return;
            }
            if (value is bool)
            {
                writer.Write(valueName, (bool)value);
                return;
            }
            if (value == null)
            {
                writer.WriteNull(valueName);
                return;
            }
            writer.Write(valueName, value.ToString());
        }

        /// <summary>
        /// Same dispatch as above; only the text fallback goes through ToString(formatProvider).
        /// </summary>
        public static void WriteObject(this IChannelWriter writer, object value, IFormatProvider formatProvider)
        {
            var valueString = value as string;
            if (valueString != null)
            {
                writer.Write(valueString);
                return;
            }
            if (value is long)
            {
                writer.Write((long)value);
                return;
            }
            if (value is int)
            {
                writer.Write((int)value);
                return;
            }
            if (value is bool)
            {
                writer.Write((bool)value);
                return;
            }
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            writer.Write(value.ToString(formatProvider));
        }

        public static void WriteObject(this IChannelWriter writer, string valueName, object value, IFormatProvider formatProvider)
        {
            var valueString = value as string;
            if (valueString != null)
            {
                writer.Write(valueName, valueString);
                return;
            }
            if (value is long)
            {
                writer.Write(valueName, (long)value);
                return;
            }
            if (value is int)
            {
                writer.Write(valueName, (int)value);
                return;
            }
            if (value is bool)
            {
                writer.Write(valueName, (bool)value);
                return;
            }
            if (value == null)
            {
                writer.WriteNull(valueName);
                return;
            }
            writer.Write(valueName, value.ToString(formatProvider));
        }

        /// <summary>
        /// A null collection writes a named null, and an empty one writes an empty array. Elements
        /// are written unnamed through WriteObject.
        /// </summary>
        public static void WriteArray(this IChannelWriter writer, string valueName, ICollection values)
        {
            if (values == null)
            {
                writer.WriteNull(valueName);
                return;
            }
            writer.WriteArrayStart(valueName);
            foreach (var value in values)
            {
                WriteObject(writer, value);
            }
            writer.WriteArrayEnd();
        }

        public static void WriteArray<T>(this IChannelWriter writer, string valueName, ISet<T> values)
        {
            if (values == null)
            {
                writer.WriteNull(valueName);
                return;
            }
            writer.WriteArrayStart(valueName);
            foreach (var value in values)
            {
                WriteObject(writer, value);
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Calling this with no values after the name produces an empty array, because params then
        /// supplies a zero-length array rather than null.
        /// </summary>
        public static void WriteArray(this IChannelWriter writer, string valueName, params object[] values)
        {
            if (values == null)
            {
                writer.WriteNull(valueName);
                return;
            }
            writer.WriteArrayStart(valueName);
            foreach (var value in values)
            {
                WriteObject(writer, value);
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// The feeder receives the same writer and writes each element itself, so it controls
        /// element naming and nesting.
        /// </summary>
        public static void WriteArray<T>(this IChannelWriter writer, string valueName, IEnumerable<T> values, Action<T, IChannelWriter> feeder)
        {
            if (values == null)
            {
                writer.WriteNull(valueName);
                return;
            }
            writer.WriteArrayStart(valueName);
            foreach (var value in values)
            {
                feeder(value, writer);
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// AsNull writes a null, and AsEmpty writes a start and end element pair with nothing
        /// inside; any other value writes nothing.
        /// </summary>
        public static void WriteEmptyObject(this IChannelWriter writer, string name = null, ChannelWriteEmpty options = ChannelWriteEmpty.AsNull)
        {
            switch (options)
            {
                case ChannelWriteEmpty.AsNull:
                    writer.WriteNull(name);
                    break;
                case ChannelWriteEmpty.AsEmpty:
                    writer.WriteElementStart(name);
                    writer.WriteElementEnd();
                    break;
            }
        }
    }

    public class WriteToChannelFromXmlOptions
    {
        /// <summary>
        /// Applied in WriteFromXml to each string-typed value just before it is written.
        /// </summary>
        public Func<string, string> StringProcessor { get; set; }
    }
}
