using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace update.Lib.Xml
{
  /// <summary>
  /// Strongly typed <see cref="XmlSerializer"/>.
  /// </summary>
  /// <typeparam name="T">The strong type.</typeparam>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  public class XmlSerializer<T> : XmlSerializer
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="XmlSerializer&lt;T&gt;" /> class.
    /// </summary>
    public XmlSerializer()
      : base(typeof(T))
    {
    }

    /// <summary>
    /// Deserializes the specified data in the navigator or a new instance if the navigator is <c>null</c>.
    /// </summary>
    /// <param name="navigator">The navigator.</param>
    /// <returns>The deserialize type or a new instance if the navigator is <c>null</c></returns>
    public T DeserializeOrNew(XPathNavigator navigator)
    {
      if (navigator != null)
      {
        // The XmlReader from ReadSubtree is never disposed.
        return (T)Deserialize(navigator.ReadSubtree());
      }

      return New();
    }

    /// <summary>
    /// Deserializes the or new.
    /// </summary>
    /// <param name="serializedXml">The serialized XML.</param>
    /// <returns>The deserialize type or a new instance if the serialized xml is empty</returns>
    public T DeserializeOrNew(string serializedXml)
    {
      // Whitespace-only input counts as empty and gives a new instance.
      if (string.IsNullOrWhiteSpace(serializedXml))
      {
        return New();
      }

      using (var reader = new StringReader(serializedXml))
      {
        return (T)Deserialize(reader);
      }
    }

    private static T New()
    {
      // This needs a public parameterless constructor. Without one, GetConstructor returns null
      // and the Invoke call throws a NullReferenceException.
      return (T)typeof(T).GetConstructor(new System.Type[] { }).Invoke(new object[] { });
    }
  }
}
