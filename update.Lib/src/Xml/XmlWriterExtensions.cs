/*
 * Conditional write helpers that skip text or an attribute when the value is null, or null or
 * empty, so callers need not test first.
 */
using System.Xml;

namespace update.Lib.Xml
{
   public static class XmlWriterExtensions
   {
      public static void WriteStringIfNotNullOrEmpty(this XmlWriter writer, string text)
      {
         if (!string.IsNullOrEmpty(text))
         {
            writer.WriteString(text);
         }
      }

      public static void WriteStringIfNotNull(this XmlWriter writer, string text)
      {
         if (text != null)
         {
            writer.WriteString(text);
         }
      }

      /// <summary>
      /// An empty value leaves the attribute out entirely. The IfNotNull variant below writes it
      /// with an empty value instead.
      /// </summary>
      public static void WriteAttributeStringIfNotNullOrEmpty(this XmlWriter writer, string localName, string value)
      {
         if (!string.IsNullOrEmpty(value))
         {
            writer.WriteAttributeString(localName, value);
         }
      }

      public static void WriteAttributeStringIfNotNull(this XmlWriter writer, string localName, string value)
      {
         if (value != null)
         {
            writer.WriteAttributeString(localName, value);
         }
      }
   }
}
