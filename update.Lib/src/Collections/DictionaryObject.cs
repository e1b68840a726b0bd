/*
 * Maps a string-keyed dictionary to and from XML in which each element carries a type attribute of
 * number, string, boolean, array or object, and arrays and objects hold their entries as child
 * elements. Reading goes through ReadValue, which moves to the next element, reads its name, type
 * and nil attributes, and recurses through ReadArray and ReadObject until it meets the parent's
 * end element. The root pair sets RootElementName, and its dictionary replaces _underlying.
 * Writing starts at WriteXml with the root flag set; WriteValue classifies each value by its
 * runtime type and recurses through WriteObject and WriteArray. Every IDictionary member simply
 * forwards to _underlying.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib.Xml;

namespace update.Lib.Collections
{
  [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
  public class DictionaryObject : IDictionary<string, object>, IXmlSerializable
  {
    /// <summary>
    /// Namespace of the XML Schema instance attributes; it is declared as the xsi prefix on the
    /// root element and used to write and detect the nil attribute.
    /// </summary>
    private const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

    /// <summary>
    /// No namespace, and a root element named "Item", the same name WriteArray gives to array
    /// entries.
    /// </summary>
    public DictionaryObject()
      : this(null, "Item")
    {
    }

    /// <summary>
    /// RootElementName starts empty; reading XML sets it from the root element.
    /// </summary>
    public DictionaryObject(string defaultNamespace)
      : this(defaultNamespace, string.Empty)
    {
    }

    #region Implementation of IDictionary<string,object>

    /// <summary>
    /// Holds all entries. A read replaces it wholesale, so afterwards it is a Dictionary whose
    /// nested values are Dictionary and List&lt;object&gt; instances.
    /// </summary>
    private IDictionary<string, object> _underlying = new Dictionary<string, object>();

    public DictionaryObject(string defaultNamespace, string rootElementName)
    {
      RootElementName = rootElementName;
      DefaultNamespace = defaultNamespace;
    }

    public string RootElementName { get; set; }

    public string DefaultNamespace { get; set; }

    /// <summary>
    /// Optional transform applied to each non-nil string-typed value as it is read; writing does
    /// not use it.
    /// </summary>
    public Func<string, string> StringProcessor { get; set; }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
      return _underlying.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public void Add(KeyValuePair<string, object> item)
    {
      _underlying.Add(item);
    }

    public void Clear()
    {
      _underlying.Clear();
    }

    public bool Contains(KeyValuePair<string, object> item)
    {
      return _underlying.Contains(item);
    }

    public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
    {
      _underlying.CopyTo(array, arrayIndex);
    }

    public bool Remove(KeyValuePair<string, object> item)
    {
      return _underlying.Remove(item);
    }

    public int Count
    {
      get { return _underlying.Count; }
    }

    public bool IsReadOnly
    {
      get { return _underlying.IsReadOnly; }
    }

    public bool ContainsKey(string key)
    {
      return _underlying.ContainsKey(key);
    }

    public void Add(string key, object value)
    {
      _underlying.Add(key, value);
    }

    public bool Remove(string key)
    {
      return _underlying.Remove(key);
    }

    public bool TryGetValue(string key, out object value)
    {
      return _underlying.TryGetValue(key, out value);
    }

    public object this[string key]
    {
      get { return _underlying[key]; }
      set { _underlying[key] = value; }
    }

    public ICollection<string> Keys
    {
      get { return _underlying.Keys; }
    }

    public ICollection<object> Values
    {
      get { return _underlying.Values; }
    }

    #endregion

    #region Implementation of IXmlSerializable

    public XmlSchema GetSchema()
    {
      return null;
    }

    /// <summary>
    /// Reads the next element as the root. A missing element, a nil or empty root, or a root that
    /// is not of type object raises SerializationException; a non-empty array root becomes a List,
    /// which is not an IDictionary and so is rejected too.
    /// </summary>
    public void ReadXml(XmlReader reader)
    {
      var item = ReadValue(reader);
      if (!item.HasValue || item.Value.Value == null)
      {
        throw new SerializationException("Could not deserialize.");
      }
      RootElementName = item.Value.Key;
      var item2 = item.Value.Value as IDictionary<string, object>;
      if (item2 == null)
      {
        throw new SerializationException("Value read is not a dictionary.");
      }
      _underlying = item2;
    }

    /// <summary>
    /// With noException true, a null or non-dictionary root does not throw: the root name is still
    /// taken and _underlying is set to the result of the cast. Finding no element at all still
    /// throws.
    /// </summary>
    public void ReadXml(XmlReader reader, bool noException)
    {
      var item = ReadValue(reader);
      if (!item.HasValue || (item.Value.Value == null && !noException))
      {
        throw new SerializationException("Could not deserialize.");
      }
      RootElementName = item.Value.Key;
      var item2 = item.Value.Value as IDictionary<string, object>;
      if (item2 == null && !noException)
      {
        throw new SerializationException("Value read is not a dictionary.");
      }
      _underlying = item2;
    }

    /// <summary>
    /// Follows the same steps as ReadXml but returns null for a missing, nil or non-object root;
    /// format errors raised inside ReadValue still throw. The initializer sets StringProcessor
    /// before any value is read.
    /// </summary>
    public static DictionaryObject CreateFromReader(XmlReader reader, string defaultNamespace, Func<string, string> stringProcessor)
    {
      var dict = new DictionaryObject(defaultNamespace)
      {
        StringProcessor = stringProcessor
      };

      var item = dict.ReadValue(reader);
      if (!item.HasValue || item.Value.Value == null)
      {
        return null;
      }
      dict.RootElementName = item.Value.Key;
      var item2 = item.Value.Value as IDictionary<string, object>;
      if (item2 == null)
      {
        return null;
      }
      dict._underlying = item2;

      return dict;
    }

    public void WriteXml(XmlWriter writer)
    {
      WriteValue(writer, RootElementName, _underlying, true);
    }

    /// <summary>
    /// Returns null on an end element or at the end of input, which is how ReadArray and ReadObject
    /// detect that their children are done. Comments, whitespace and the XML declaration are
    /// skipped, and any other node type, such as text, throws.
    /// </summary>
    private KeyValuePair<string, object>? ReadValue(XmlReader reader)
    {
      while (true)
      {
        reader.Read();
        switch (reader.NodeType)
        {
          case XmlNodeType.None:
          case XmlNodeType.EndElement:
            return null;
          case XmlNodeType.Element:
            break;
          case XmlNodeType.Comment:
          case XmlNodeType.Whitespace:
          case XmlNodeType.XmlDeclaration:
            continue;
          default:
            throw new SerializationException("Element expected instead of " + reader.NodeType);
        }
        break;
      }

      // Captured before MoveToAttribute places the reader on an attribute, after which Name and
      // IsEmptyElement describe the attribute instead.
      bool isEmpty = reader.IsEmptyElement;
      string name = reader.Name;

      // WriteValue adds a name attribute when a key is not a valid identifier, so a key such as
      // "my key" reads back unchanged.
      if (reader.MoveToAttribute("name"))
      {
        name = reader.Value;
      }

      string type;
      if (reader.MoveToAttribute("type"))
      {
        type = reader.Value;
      }
      else
      {
        throw new SerializationException("Missing 'type' attribute.");
      }

      object value;
      // Only the literal "true" counts. A value written as null carries this attribute and yields
      // null whatever its type attribute says.
      if (reader.MoveToAttribute("nil", XsiNamespace) && reader.Value == "true")
      {
        value = null;
      }
      else
      {
        switch (type)
        {
          case "number":
            // Numbers always come back as decimal, whether int, long or double was written; for
            // example "1.5E3" parses as 1500 under the invariant culture.
            value = decimal.Parse(reader.ReadString(), NumberStyles.Float, CultureInfo.InvariantCulture);
            break;
          case "string":
            value = reader.ReadString();
            if (StringProcessor != null)
            {
              value = StringProcessor(value as string);
            }
            break;
          case "boolean":
            value = bool.Parse(reader.ReadString());
            break;
          case "array":
            // An empty element yields null instead of an empty list, because it has no end element
            // and ReadArray would otherwise consume the following siblings.
            value = isEmpty ? null : ReadArray(reader);
            break;
          case "object":
            value = isEmpty ? null : ReadObject(reader);
            break;
          default:
            throw new SerializationException("Invalid value for 'type' attribute: " + type);
        }
      }
      return new KeyValuePair<string, object>(name, value);
    }

    /// <summary>
    /// Collects the children's values in order and discards their element names.
    /// </summary>
    private object ReadArray(XmlReader reader)
    {
      var array = new List<object>();
      KeyValuePair<string, object>? value;
      while ((value = ReadValue(reader)) != null)
      {
        array.Add(value.Value.Value);
      }
      return array;
    }

    /// <summary>
    /// Keys come from each child's name; a duplicate name within one object makes Dictionary.Add
    /// throw.
    /// </summary>
    private object ReadObject(XmlReader reader)
    {
      var dict = new Dictionary<string, object>();
      KeyValuePair<string, object>? value;
      while ((value = ReadValue(reader)) != null)
      {
        dict.Add(value.Value.Key, value.Value.Value);
      }
      return dict;
    }

    private void WriteValue(XmlWriter writer, string name, object value)
    {
      WriteValue(writer, name, value, false);
    }

    /// <summary>
    /// The key, made a valid identifier, becomes the element name. The root element also declares
    /// the xsi prefix and, when DefaultNamespace is set, the default namespace.
    /// </summary>
    private void WriteValue(XmlWriter writer, string name, object value, bool isRoot)
    {
      string localName = CodeIdentifier.MakeValid(name);
      writer.WriteStartElement(localName, DefaultNamespace);
      if (localName != name)
      {
        writer.WriteAttributeString("name", name);
      }
      if (isRoot)
      {
        writer.WriteAttributeString("xmlns", "xsi", null, XsiNamespace);
        writer.WriteAttributeStringIfNotNullOrEmpty("xmlns", DefaultNamespace);
      }

      // The checks run in order. Only int, double, decimal and long count as numbers, so types
      // such as float reach the exception. String is tested before IEnumerable because strings are
      // enumerable, and IDictionary is tested before IEnumerable for the same reason.
      Type type = value == null ? null : value.GetType();
      string valueType;
      var obj = value as System.Collections.IDictionary;
      var enumerable = value as System.Collections.IEnumerable;
      if (type == typeof(int) || type == typeof(double) || type == typeof(decimal) || type == typeof(long))
      {
        valueType = "number";
      }
      else if (type == typeof(string))
      {
        valueType = "string";
      }
      else if (type == typeof(bool))
      {
        valueType = "boolean";
      }
      else if (obj != null || value == null)
      {
        valueType = "object";
      }
      else if (enumerable != null)
      {
        valueType = "array";
      }
      else
      {
        throw new SerializationException("Unable to serialize type " + type.FullName);
      }
      writer.WriteAttributeString("type", valueType);

      switch (valueType)
      {
        case "number":
        case "boolean":
        case "string":
          // Written as XML text, so a boolean becomes "true" or "false", which bool.Parse reads
          // back.
          writer.WriteValue(value);
          break;
        case "object":
          if (value == null)
          {
            // The element carries only the nil attribute and has no children.
            writer.WriteAttributeString("nil", XsiNamespace, "true");
            break;
          }
          WriteObject(writer, obj);
          break;
        case "array":
          WriteArray(writer, enumerable);
          break;
      }

      writer.WriteEndElement();
    }

    /// <summary>
    /// Keys are converted with ToString, so non-string keys are written as their text.
    /// </summary>
    private void WriteObject(XmlWriter writer, System.Collections.IDictionary @object)
    {
      foreach (System.Collections.DictionaryEntry curItem in @object)
      {
        object value = curItem.Value;
        var key = curItem.Key.ToString();
        WriteValue(writer, key, value);
      }
    }

    /// <summary>
    /// Every entry is named "Item"; ReadArray ignores element names, so the name does not matter on
    /// reading.
    /// </summary>
    private void WriteArray(XmlWriter writer, System.Collections.IEnumerable array)
    {
      foreach (object value in array)
      {
        WriteValue(writer, "Item", value);
      }
    }
    #endregion
  }
}
