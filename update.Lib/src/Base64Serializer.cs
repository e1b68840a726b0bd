using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace update.Lib
{
    /// <summary>
    /// Carries a serializable object as text: binary serialization, then Base64.
    /// </summary>
    public static class Base64Serializer
    {
        public static string SerializeObject(object value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
