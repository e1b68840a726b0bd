/*
 * Thin wrappers around XmlSerializer that write objects to an XmlWriter, a string or a detached
 * XmlElement, and read them back from an element. The string and element forms create their own
 * writer, call the serializer, and read the result only after the writer is disposed, so the
 * output is complete. WriteXml walks a nested dictionary itself, without XmlSerializer.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace update.Lib.Xml
{
   [EditorBrowsable(EditorBrowsableState.Advanced)]
   public static class XmlSerializerTools
   {
      /// <summary>
      /// A new instance each call, holding one empty qualified name, which stops XmlSerializer from
      /// adding its default xsi and xsd namespace declarations to the root.
      /// </summary>
      private static XmlSerializerNamespaces EmptyNamespace
      {
         get { return new XmlSerializerNamespaces(new[] { new XmlQualifiedName() }); }
      }

      public static void Serialize(XmlWriter writer, object value)
      {
         // A null value writes nothing, so the string overload then returns an empty string.
         if (value != null)
         {
            var serializer = new XmlSerializer(value.GetType());
            serializer.Serialize(writer, value, EmptyNamespace);
         }
      }

      public static string Serialize(object value)
      {
         var sw = new StringWriter();
         // The StringWriter is read after the using block, so the text is fully flushed. Disposing
         // the XmlTextWriter also closes sw, but ToString still works on a closed StringWriter.
         using (var writer = new XmlTextWriter(sw))
         {
            Serialize(writer, value);
         }
         return sw.ToString();
      }

      /// <summary>
      /// value must not be null. The navigator writer builds nodes straight into the document, and
      /// the root element exists only once that writer is disposed, so DocumentElement is read
      /// after the using block.
      /// </summary>
      public static XmlElement SerializeToElement(object value)
      {
         var serializer = new XmlSerializer(value.GetType());
         var document = new XmlDocument();
         using (XmlWriter writer = document.CreateNavigator().AppendChild())
         {
            serializer.Serialize(writer, value);
         }
         return document.DocumentElement;
      }

      public static T DeserializeFromElement<T>(XmlElement element)
         where T : class
      {
         // A null element gives null rather than an exception.
         if (element == null)
         {
            return default(T);
         }

         var serializer = new XmlSerializer(typeof(T));
         using (var reader = new XmlNodeReader(element))
         {
            return (T)serializer.Deserialize(reader);
         }
      }

      public static void WriteXml(XmlWriter writer, IDictionary<string, object> dictionary)
      {
         // Null values are skipped. A value that is itself a string-keyed dictionary is written
         // recursively inside an element named by its key.
         foreach (var pair in dictionary)
         {
            var value = pair.Value;
            if (value == null)
            {
               continue;
            }

            var type = value.GetType();
            if (value is IDictionary<string, object>)
            {
               writer.WriteStartElement(pair.Key);
               WriteXml(writer, value as IDictionary<string, object>);
               writer.WriteEndElement();
            }
            else if (type.IsArray)
            {
               writer.WriteStartElement(pair.Key);
               writer.WriteEndElement();
            }
         }
      }
   }
}
