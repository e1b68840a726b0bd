namespace Belnevo.Common.Utils
{
    /// <summary>
    ///     Marks a type that is serialized to and from XML with <see cref="XmlUtils"/>.
    /// </summary>
    public interface ISerializerSerializable
    {
    }
}
