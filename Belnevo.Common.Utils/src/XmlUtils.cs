/*
 * Converts ISerializerSerializable objects to and from XML text with an XmlSerializer built for
 * the static type T, so output of SerializeToXml<T> reads back through DeserializeXml<T> with the
 * same T.
 */
namespace Belnevo.Common.Utils
{
    using System.IO;
    using System.Xml.Serialization;

    public static class XmlUtils
    {
        public static string SerializeToXml<T>(this T obj) where T : ISerializerSerializable
        {
            var serializer = new XmlSerializer(typeof(T));
            string result;
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, obj);
                result = writer.ToString();
            }

            return result;
        }

        public static T DeserializeXml<T>(this string xml) where T : ISerializerSerializable
        {
            var serializer = new XmlSerializer(typeof(T));
            using (var reader = new StringReader(xml))
            {
                var obj = serializer.Deserialize(reader);
                // Returns default(T) instead of throwing when the result is not a T; a null result
                // also fails the is check.
                if (!(obj is T))
                {
                    return default(T);
                }

                return (T)obj;
            }
        }
    }
}
