using System.IO;
using System.Xml.Serialization;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Builds and reads encrypted tickets that carry an object, serialized as XML.
    /// </summary>
    public class ObjectTicketBuilder<T> : TicketBuilder
    {
        public string CreateTicket(T content)
        {
            var text = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(text, content);
            return EncryptPayload(text.ToString());
        }

        public T DecryptTicket(string ticket)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(DecryptPayload(ticket)));
        }
    }
}
