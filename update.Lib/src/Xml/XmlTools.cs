/*
 * Moves values between XML and .NET objects. ToXmlString and ChangeType convert scalars to and
 * from XML text, ReadAs and CreateReaderForType read typed values from an XmlReader, and
 * WriteDictionaryXml writes nested key/value data as attributes and child elements.
 * WriteDictionaryXml, WriteObjectXml and GetValueWriter call one another recursively, and
 * ToXmlString writes the leaf values. The writer settings are shared static instances that are
 * read but never changed. A compiled regex finds characters XML cannot hold, so they can be
 * stripped, escaped or replaced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Serialization;

using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Web.Json.Serialization;

using Type = System.Type;

namespace update.Lib.Xml
{
   public static class XmlTools
   {
      /// <summary>
      /// XmlConvert gives the lowercase forms "false" and "true".
      /// </summary>
      public static readonly String FalseString = XmlConvert.ToString(false);
      public static readonly String TrueString = XmlConvert.ToString(true);

      /// <summary>
      /// Used by ToXmlString's serializer fallback: Auto conformance with no declaration, so the
      /// result can be embedded inside other XML.
      /// </summary>
      private static readonly XmlWriterSettings _xmlSerializationWriterSettings = new XmlWriterSettings
      {
         ConformanceLevel = ConformanceLevel.Auto,
         OmitXmlDeclaration = true
      };

      /// <summary>
      /// Used by ReadAllXml when fragment is true: several top-level nodes are allowed and there is
      /// no declaration.
      /// </summary>
      private static readonly XmlWriterSettings _xmlSerializationWriterSettingsFragment = new XmlWriterSettings
      {
         ConformanceLevel = ConformanceLevel.Fragment,
         OmitXmlDeclaration = true
      };

      /// <summary>
      /// Default settings mean document conformance with an XML declaration at the start of
      /// ReadAllXml's non-fragment output.
      /// </summary>
      private static readonly XmlWriterSettings _xmlSerializationWriterSettingsDefault = new XmlWriterSettings();

      public static String BoolString(Boolean value)
      {
         return XmlConvert.ToString(value);
      }

      /// <summary>
      /// Each nesting level is indented by one tab character.
      /// </summary>
      public static XmlTextWriter CreateTabIndentedXmlTextWriter(TextWriter writer)
      {
         return new XmlTextWriter(writer)
         {
            Formatting = Formatting.Indented,
            Indentation = 1,
            IndentChar = '\t'
         };
      }

      /// <summary>
      /// A null reader gives null. WriteNode copies the current node with its subtree, or the whole
      /// input if the reader has not started, and leaves the reader past what it copied. Passing
      /// false means default attributes from a DTD are not added.
      /// </summary>
      public static String ReadAllXml(this XmlReader reader, Boolean fragment = false)
      {
         if (reader == null)
         {
            return null;
         }
         var sb = new StringBuilder();
         XmlWriterSettings settings = fragment ? _xmlSerializationWriterSettingsFragment : _xmlSerializationWriterSettingsDefault;
         using (XmlWriter writer = XmlWriter.Create(sb, settings))
         {
            writer.WriteNode(reader, false);
         }
         return sb.ToString();
      }

      /// <summary>
      /// Predeclares the xsi prefix, so fragments that use xsi:type or xsi:nil parse without
      /// declaring it themselves.
      /// </summary>
      public static XmlParserContext CreateXmlParserContext()
      {
         var nsmgr = new XmlNamespaceManager(new NameTable());
         nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
         return new XmlParserContext(null, nsmgr, null, XmlSpace.Default);
      }

      public static T ReadAs<T>(this XmlReader reader)
      {
         return (T)reader.ReadAs(typeof(T));
      }

      /// <summary>
      /// The type is tested in this order: string, then enums and other value types through
      /// ChangeType on the element's text, then IXmlSerializable, and otherwise a new XmlSerializer
      /// on every call.
      /// </summary>
      public static Object ReadAs(this XmlReader reader, Type type)
      {
         Object obj = null;
         if (type == typeof(String))
         {
            obj = reader.ReadString();
         }
         else if (type.IsEnum || type.IsValueType)
         {
            obj = ChangeType(reader.ReadString(), type);
         }
         else if (type.GetInterface(typeof(IXmlSerializable).FullName) != null)
         {
            var rtype = (IXmlSerializable)ActivatorTools.CreateInstance(type);
            // The new instance reads its own content from the reader's current position.
            rtype.ReadXml(reader);
            obj = rtype;
         }
         else
         {
            var serializer = new XmlSerializer(type);
            obj = serializer.Deserialize(reader);
         }
         return obj;
      }

      /// <summary>
      /// A writer that has not started copies the whole reader, declaration included. Otherwise the
      /// output is already under way, so the reader is positioned and declarations and processing
      /// instructions are skipped, because they cannot appear inside existing content.
      /// </summary>
      public static void WriteReader([NotNull] this XmlWriter writer, [NotNull] XmlReader reader)
      {
         if (writer == null)
         {
            throw new ArgumentNullException("writer");
         }

         if (reader == null)
         {
            throw new ArgumentNullException("reader");
         }

         if (writer.WriteState == WriteState.Start)
         {
            writer.WriteNode(reader, true);
            return;
         }

         if (reader.ReadState == ReadState.Initial)
         {
            // An unstarted reader has NodeType None, so it is first moved onto a real node; the
            // declaration check would not work otherwise.
            reader.Read();
         }

         while (!reader.EOF)
         {
            if (reader.NodeType == XmlNodeType.ProcessingInstruction || reader.NodeType == XmlNodeType.XmlDeclaration)
            {
               reader.Skip();
            }
            else
            {
               // WriteNode advances the reader past the node it copied, which is what moves the
               // loop towards EOF.
               writer.WriteNode(reader, true);
            }
         }
      }

      /// <summary>
      /// Uses the same dispatch as ReadAs, but the choice is made once. In the last case one
      /// XmlSerializer is built here and shared by every call of the returned delegate.
      /// </summary>
      public static Func<XmlReader, Object> CreateReaderForType(Type type)
      {
         if (type == typeof(String))
         {
            return ReadAsString;
         }
         if (type.IsEnum || type.IsValueType)
         {
            return reader => ChangeType(reader.ReadString(), type);
         }
         if (type.GetInterface(typeof(IXmlSerializable).FullName) != null)
         {
            return reader =>
            {
               var rtype = (IXmlSerializable)ActivatorTools.CreateInstance(type);
               rtype.ReadXml(reader);
               return rtype;
            };
         }
         var serializer = new XmlSerializer(type);
         return serializer.Deserialize;
      }

      /// <summary>
      /// value must not be null. Types are compared exactly, so boxed primitives are written by
      /// XmlConvert in culture-invariant form, for example 1.5 as "1.5". Enums and all other types
      /// fall through to XmlSerializer and come back as a whole element rather than bare text.
      /// </summary>
      public static String ToXmlString(Object value)
      {
         Type valueType = value.GetType();
         if (valueType == typeof(String))
         {
            return (String)value;
         }
         var iXmlSerializable = value as IXmlSerializable;
         if (iXmlSerializable != null)
         {
            return iXmlSerializable.OuterXml();
         }

         if (valueType == typeof(Boolean))
         {
            return XmlConvert.ToString((Boolean)value);
         }
         if (valueType == typeof(Byte))
         {
            return XmlConvert.ToString((Byte)value);
         }
         if (valueType == typeof(Char))
         {
            return XmlConvert.ToString((Char)value);
         }
         if (valueType == typeof(Decimal))
         {
            return XmlConvert.ToString((Decimal)value);
         }
         if (valueType == typeof(Guid))
         {
            return XmlConvert.ToString((Guid)value);
         }
         if (valueType == typeof(Double))
         {
            return XmlConvert.ToString((Double)value);
         }
         if (valueType == typeof(Int32))
         {
            return XmlConvert.ToString((Int32)value);
         }
         if (valueType == typeof(Int16))
         {
            return XmlConvert.ToString((Int16)value);
         }
         if (valueType == typeof(Int64))
         {
            return XmlConvert.ToString((Int64)value);
         }
         if (valueType == typeof(SByte))
         {
            return XmlConvert.ToString((SByte)value);
         }
         if (valueType == typeof(Single))
         {
            return XmlConvert.ToString((Single)value);
         }
         if (valueType == typeof(TimeSpan))
         {
            return XmlConvert.ToString((TimeSpan)value);
         }
         if (valueType == typeof(UInt32))
         {
            return XmlConvert.ToString((UInt32)value);
         }
         if (valueType == typeof(UInt16))
         {
            return XmlConvert.ToString((UInt16)value);
         }
         if (valueType == typeof(UInt64))
         {
            return XmlConvert.ToString((UInt64)value);
         }
         if (valueType == typeof(DateTime))
         {
            // Unspecified mode writes the date and time with no offset or "Z".
            return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Unspecified);
         }

         var sb = new StringBuilder();
         using (XmlWriter writer = XmlWriter.Create(sb, _xmlSerializationWriterSettings))
         {
            var serializer = new XmlSerializer(valueType);
            serializer.Serialize(writer, value);
         }
         return sb.ToString();
      }

      /// <summary>
      /// Keys starting with "@" become attributes of the current element and all other keys become
      /// child elements. Null values are skipped in both cases. The attributes are written in a
      /// first pass because they must come before any child content, so pairs is enumerated twice.
      /// </summary>
      public static void WriteDictionaryXml(IEnumerable<KeyValuePair<string, object>> pairs, XmlWriter writer, Func<String, String> elementNameProjector = null)
      {
         if (pairs == null)
         {
            return;
         }

         if (elementNameProjector == null)
         {
            // Without a projector, element names are used exactly as given.
            elementNameProjector = n => n;
         }

         foreach (KeyValuePair<String, Object> pair in pairs)
         {
            String pairName = pair.Key;
            if (pairName.StartsWith("@"))
            {
               Object pairValue = pair.Value;
               // Если пара не является атрибутом, то её нужно выбрать на следующем проходе.
               if (pairValue != null)
               {
                  // The leading "@" is stripped first. A colon then only counts as a namespace
                  // separator when it is not the first character. For example, "@x:id" gives
                  // namespace "x" and local name "id".
                  pairName = pairName.Substring(1);
                  int colonIndex = pairName.IndexOf(":", StringComparison.Ordinal);
                  String @namespace = String.Empty;
                  if (colonIndex > 0)
                  {
                     @namespace = pairName.Substring(0, colonIndex);
                     pairName = pairName.Substring(colonIndex + 1);
                  }

                  writer.WriteAttributeString(
                     pairName,
                     ns: @namespace,
                     value: ToXmlString(pairValue)
                     );
               }
            }
         }

         foreach (KeyValuePair<String, Object> pair in pairs)
         {
            String pairName = pair.Key;
            if (!pairName.StartsWith("@"))
            {
               Object pairValue = pair.Value;
               // Если пара является атрибутом, то её нужно было записать на предыдущем проходе.
               if (pairValue != null)
               {
                  // For element keys, a prefix before the first colon is split off. For example,
                  // "xml:Body" gives namespace "xml", which makes WriteObjectXml write the value
                  // as raw markup.
                  int colonIndex = pairName.IndexOf(":", StringComparison.Ordinal);
                  String @namespace = String.Empty;
                  if (colonIndex > 0)
                  {
                     @namespace = pairName.Substring(0, colonIndex);
                     pairName = pairName.Substring(colonIndex + 1);
                  }

                  WriteObjectXml(pairName, @namespace, pairValue, writer, elementNameProjector);
               }
            }
         }
      }

      private static Object ReadAsString(XmlReader reader)
      {
         return reader.ReadString();
      }

      /// <summary>
      /// A null value gives null. An empty string is not treated as null, so it reaches the
      /// converters below.
      /// </summary>
      [CanBeNull]
      public static object ChangeType([CanBeNull] String value, [NotNull] Type destinationType)
      {
         if (value == null)
         {
            return null;
         }
         if (destinationType.IsEnum)
         {
            // Enum names are matched without regard to case, so "red" and "Red" parse alike.
            return Enum.Parse(destinationType, value, true);
         }

         switch (Type.GetTypeCode(destinationType))
         {
            case TypeCode.Boolean:
               // The text is lowercased first, so "TRUE" and "False" are accepted as well as
               // "true" and "false".
               return XmlConvert.ToBoolean(value.ToLowerInvariant());
            case TypeCode.Byte:
               return XmlConvert.ToByte(value);
            case TypeCode.Char:
               // A Char is read as the character itself, which matches what
               // XmlConvert.ToString(Char) writes. For example, "A" gives 'A'.
               return XmlConvert.ToChar(value);
            case TypeCode.DateTime:
               // RoundtripKind keeps the kind given by the text: a "Z" suffix gives UTC, an offset
               // gives local time, and no suffix gives Unspecified.
               return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
            case TypeCode.Decimal:
               return XmlConvert.ToDecimal(value);
            case TypeCode.Double:
               return XmlConvert.ToDouble(value);
            case TypeCode.Int16:
               return XmlConvert.ToInt16(value);
            case TypeCode.Int32:
               return XmlConvert.ToInt32(value);
            case TypeCode.Int64:
               return XmlConvert.ToInt64(value);
            case TypeCode.SByte:
               return XmlConvert.ToSByte(value);
            case TypeCode.Single:
               return XmlConvert.ToSingle(value);
            case TypeCode.UInt16:
               return XmlConvert.ToUInt16(value);
            case TypeCode.UInt32:
               return XmlConvert.ToUInt32(value);
            case TypeCode.UInt64:
               return XmlConvert.ToUInt64(value);
            default:
               if (destinationType == typeof(Guid))
               {
                  return XmlConvert.ToGuid(value);
               }
               if (destinationType == typeof(Byte[]))
               {
                  // Byte arrays are read as Base64 text.
                  return Convert.FromBase64String(value);
               }
               return value.ConvertTo(destinationType, CultureInfo.InvariantCulture);
         }
      }

      /// <summary>
      /// The value writer is chosen before the start element is written, and the projector changes
      /// only the element name.
      /// </summary>
      private static void WriteObjectXml(String elementName, String @namespace, Object value, XmlWriter writer, Func<String, String> elementNameProjector)
      {
         Action<XmlWriter> valueWriter;
         if (@namespace == "xml")
         {
            // With the "xml" namespace the value is treated as a markup string and written
            // unescaped, inside an element that has no namespace.
            valueWriter = w => w.WriteRaw(value as string);
            @namespace = null;
         }
         else
         {
            valueWriter = GetValueWriter(value, @namespace, elementNameProjector);
         }
         writer.WriteStartElement(elementNameProjector(elementName), @namespace);
         valueWriter(writer);
         writer.WriteEndElement();
      }

      /// <summary>
      /// The order of the tests matters. IXmlSerializable objects write themselves first, array
      /// JsonObjects are handled before the pair-sequence test, and lists come after dictionaries.
      /// Strings are not IList, so they reach the text case at the end.
      /// </summary>
      private static Action<XmlWriter> GetValueWriter(Object value, String @namespace, Func<string, string> elementNameProjector)
      {
         // A null entry of a list or array is written as an empty element, so the entries after
         // it keep their places.
         if (value == null)
         {
            return writer => { };
         }

         var xmlSerializable = value as IXmlSerializable;
         if (xmlSerializable != null)
         {
            return xmlSerializable.WriteXml;
         }

         var jsonObject = value as JsonObject;
         if (jsonObject != null && jsonObject.IsArray)
         {
            return
               writer =>
               {
                  // Only each entry's value is written, as an Item element; its key is dropped.
                  foreach (var pair in jsonObject)
                  {
                     WriteObjectXml("Item", @namespace, pair.Value, writer, elementNameProjector);
                  }
               };
         }

         var pairs = value as IEnumerable<KeyValuePair<String, Object>>;
         if (pairs != null)
         {
            return writer => WriteDictionaryXml(pairs, writer, elementNameProjector);
         }

         var list = value as IList;
         if (list != null)
         {
            return
               writer =>
               {
                  // Each list entry becomes an "Item" element.
                  foreach (var item in list)
                  {
                     WriteObjectXml("Item", @namespace, item, writer, elementNameProjector);
                  }
               };
         }

         // Leaf values go through ToXmlString, and WriteString escapes characters such as "<" and
         // "&".
         return writer => writer.WriteString(ToXmlString(value));
      }

      #region Replacing invalid characters.

      /// <summary>
      /// Matches any character outside tab, LF, CR and the range from space to U+FFFD, such as
      /// U+0001 or U+FFFE. The surrogate range lies inside that span, so the two lookaround
      /// branches separately catch a high surrogate with no low surrogate after it and a low
      /// surrogate with no high surrogate before it. Valid surrogate pairs are left alone.
      /// </summary>
      private static readonly Regex _invalidXmlCharactersRegex = new Regex(
         @"[^" +
         @"\x09" + @"\x0A" + @"\x0D" + @"\x20-\uFFFD" +
         @"]" +
         @"|([\uD800-\uDBFF](?![\uDC00-\uDFFF]))" + //high
         @"|((?<![\uD800-\uDBFF])[\uDC00-\uDFFF])", //low
         RegexOptions.Compiled);

      public static string StripInvalidCharacters(string text)
      {
         if (string.IsNullOrWhiteSpace(text))
         {
            return text;
         }
         return _invalidXmlCharactersRegex.Replace(text, string.Empty);
      }

      public static string EscapeInvalidCharacters(string text)
      {
         if (string.IsNullOrWhiteSpace(text))
         {
            return text;
         }
         // Each match is exactly one character, so only its first character is converted.
         return _invalidXmlCharactersRegex.Replace(text, m => CharToUnicodeSequence(m.Value[0]));
      }

      public static string ReplaceInvalidCharacters(string text, string replacement)
      {
         if (string.IsNullOrWhiteSpace(text))
         {
            return text;
         }
         // Each invalid character is replaced separately, so two of them in a row give two copies
         // of replacement.
         return _invalidXmlCharactersRegex.Replace(text, m => replacement);
      }

      private static string CharToUnicodeSequence(char symbol)
      {
         return string.Format(CultureInfo.InvariantCulture, @"\u{0}", ((int)symbol).ToString("x4"));
      }

      #endregion
   }
}
