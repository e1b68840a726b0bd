using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;

namespace update.Lib.Xml
{
  /// <summary>
  /// Extension methods for xml nodes.
  /// </summary>
  public static class XmlDomExtensions
  {
    // This is a method on purpose... do not move it to a property.
    /// <summary>
    /// Gets the name of the file containing the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <returns>The filename or <c>null</c> if no filename could be determined.</returns>
    public static string GetFileNameOrDefault(this XmlNode node)
    {
      if (node == null)
      {
        return null;
      }

      if (node.OwnerDocument == null)
      {
        return null;
      }

      string baseUrl = node.OwnerDocument.BaseURI;

      if (string.IsNullOrEmpty(baseUrl))
      {
        return null;
      }

      // The Uri constructor throws on a base URI that is not absolute.
      var uri = new Uri(baseUrl);

      // Only file URIs map to a local path, so an http base URI gives null.
      if (!uri.IsFile)
      {
        return null;
      }

      return uri.LocalPath;
    }

    /// <summary>
    /// Gets the attribute.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <returns>The attribute or <c>null</c> if the attribute was not present.</returns>
    public static string GetAttributeValue(this XmlNode node, string attributeName)
    {
      return GetAttributeValue(node, attributeName, null);
    }

    /// <summary>
    /// Gets the element boolean.
    /// </summary>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="defaultValue">if set to <c>true</c> [default value].</param>
    /// <returns></returns>
    [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase", Justification = "XML syntax requires lower case.")]
    public static bool GetElementBoolean(this XmlNode parentNode, string elementName, bool defaultValue)
    {
      // The default is written as "true" or "false" and the found text is lowercased, so "True" in
      // the document parses. Any other text makes XmlConvert throw.
      return XmlConvert.ToBoolean(GetElementText(parentNode, elementName, XmlConvert.ToString(defaultValue)).ToLower());
    }

    /// <summary>
    /// Gets the element text.
    /// </summary>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <returns>The element text or <c>null</c> if the element did not exist.</returns>
    public static string GetElementText(this XmlNode parentNode, string elementName, string defaultValue)
    {
      if (parentNode == null)
      {
        return defaultValue;
      }

      // The element name is an XPath expression, not a plain name. An expression with a syntax
      // error throws.
      XmlNode childNode = parentNode.SelectSingleNode(elementName);

      if (childNode == null)
      {
        return defaultValue;
      }

      // An empty element returns an empty string, not the default.
      return childNode.InnerText;
    }

    /// <summary>
    /// Gets the element text.
    /// </summary>
    /// <param name="parentNavigator">The parent navigator.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <returns></returns>
    public static string GetElementText(this XPathNavigator parentNavigator, string elementName, string defaultValue)
    {
      if (parentNavigator == null)
      {
        return defaultValue;
      }

      XPathNavigator node = parentNavigator.SelectSingleNode(elementName);

      if (node == null)
      {
        return defaultValue;
      }

      return node.Value;
    }

    /// <summary>
    /// Gets the element text.
    /// </summary>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="elementName">Name of the element. If no element name is specified, only the text value of the current node is returned.</param>
    /// <returns>
    /// The element text or <c>null</c> if the element did not exist.
    /// </returns>
    public static string GetElementText(this XmlNode parentNode, string elementName)
    {
      return GetElementText(parentNode, elementName, null);
    }

    /// <summary>
    /// Gets the element text.
    /// </summary>
    /// <param name="parentNavigator">The parent navigator.</param>
    /// <param name="elementName">Name of the element. If no element name is specified, only the text value of the current node is returned.</param>
    /// <returns></returns>
    public static string GetElementText(this XPathNavigator parentNavigator, string elementName)
    {
      return GetElementText(parentNavigator, elementName, null);
    }

    /// <summary>
    /// Requires the element text.
    /// </summary>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <returns>The element text or an exception if the element did not exist.</returns>
    /// <exception cref="T:System.ArgumentException">Throws an exception if the element is missing.</exception>
    [NotNull]
    public static string RequireElementText(this XmlNode parentNode, string elementName)
    {
      string result = GetElementText(parentNode, elementName, null);

      if (result == null)
      {
        // An element that is present but empty passes. A null parent node throws a
        // NullReferenceException here and not the ArgumentException.
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Required element <{0} /> was not found in element <{1} />", elementName, parentNode.LocalName));
      }

      return result;
    }

    /// <summary>
    /// Requires the node. If there's no node an exception is thrown.
    /// </summary>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <returns>The XmlNode instance for elementName</returns>
    /// <exception cref="T:System.ArgumentException">Throws an exception if the element is missing.</exception>
    [NotNull]
    public static XmlNode RequireNode(this XmlNode parentNode, string elementName)
    {
      // There is no null check on the parent node, so a null parent node throws a
      // NullReferenceException.
      XmlNode result = parentNode.SelectSingleNode(elementName);

      if (result == null)
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Required element <{0} /> was not found in element <{1} />", elementName, parentNode.LocalName));
      }

      return result;
    }

    /// <summary>
    /// Requires the attribute value. If there's no attribute value an exception is thrown.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <returns>The attribute value.</returns>
    [NotNull]
    public static string RequireAttributeValue(this XmlNode node, string attributeName)
    {
      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      if (attributeName == null)
      {
        throw new ArgumentNullException("attributeName");
      }

      // ReSharper disable once PossibleNullReferenceException
      XmlAttribute xmlAttribute = node.Attributes != null ? node.Attributes[attributeName] : null;

      if (xmlAttribute == null)
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The required attribute '{0}' is missing on element <{1} />.", attributeName, node.LocalName));
      }

      string result = xmlAttribute.Value;

      // An attribute that is present but empty is treated as an error, just like a missing
      // attribute.
      if (string.IsNullOrEmpty(result))
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The required attribute '{0}' is empty on element <{1} />.", attributeName, node.LocalName));
      }

      return result;
    }

    /// <summary>
    /// Gets the attribute.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <returns></returns>
    public static string GetAttributeValue(this XmlNode node, string attributeName, string defaultValue)
    {
      if (node == null)
      {
        return defaultValue;
      }

      // ReSharper disable once PossibleNullReferenceException
      XmlAttribute xmlAttribute = node.Attributes != null ? node.Attributes[attributeName] : null;

      // This is unlike RequireElementText: an empty attribute value is treated the same as a
      // missing one and returns the default.
      if ((xmlAttribute == null) || (xmlAttribute.Value.Length <= 0))
      {
        return defaultValue;
      }

      return xmlAttribute.Value;
    }

    /// <summary>
    /// Gets an attribute value where the default value is null.
    /// </summary>
    /// <param name="navigator">The node.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <returns>If the attribute exists the value is returned; otherwise <c>null</c> is returned</returns>
    public static string GetAttributeValue(this XPathNavigator navigator, string attributeName)
    {
      return GetAttributeValue(navigator, attributeName, null);
    }

    /// <summary>
    /// Gets the attribute value.
    /// </summary>
    /// <param name="navigator">The navigator.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <param name="defaultValue">The default value for the attribute (if it does not exists).</param>
    /// <returns>If the attribute exists the value is returned; otherwise the defaultValue is returned.</returns>
    public static string GetAttributeValue(this XPathNavigator navigator, string attributeName, string defaultValue)
    {
      if (navigator == null)
      {
        return defaultValue;
      }

      // GetAttribute returns an empty string when the attribute is absent, so absent and empty
      // cannot be told apart.
      string result = navigator.GetAttribute(attributeName, string.Empty);

      if (string.IsNullOrEmpty(result))
      {
        return defaultValue;
      }

      return result;
    }

    /// <summary>
    /// Requires the attribute value.
    /// </summary>
    /// <param name="navigator">The node.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <returns>The value of the attribute.</returns>
    /// <exception cref="T:System.ArgumentNullException">node is <c>null</c></exception>
    /// <exception cref="T:System.ArgumentException">Throws an exception if the attribute is missing or empty.</exception>
    public static string RequireAttributeValue(this XPathNavigator navigator, string attributeName)
    {
      if (navigator == null)
      {
        throw new ArgumentNullException("navigator");
      }

      string result = navigator.GetAttribute(attributeName, string.Empty);

      if (string.IsNullOrEmpty(result))
      {
        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The required attribute '{0}' is missing or empty on element <{1} />.", attributeName, navigator.LocalName));
      }

      return result;
    }

    /// <summary>
    /// Sets the node attribute value.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="attributeName">Name of the attribute.</param>
    /// <param name="attributeValue">The attribute value.</param>
    /// <exception cref="T:System.ArgumentNullException">Throws a <see cref="T:System.ArgumentNullException"/> exception if the node is <c>null</c> or the attribute name is <c>null</c>.</exception>
    /// <exception cref="T:System.InvalidOperationException">If the attribute cannot be created because the node does not have an owner document. Also a <see cref="T:System.InvalidOperationException"/> is thrown if the node cannot have attributes.</exception>
    /// <returns>The changed or created attribute.</returns>
    public static XmlAttribute SetAttributeValue(this XmlNode node, string attributeName, string attributeValue)
    {
      if (node == null)
      {
        throw new ArgumentNullException("node");
      }

      if (attributeName == null)
      {
        throw new ArgumentNullException("attributeName");
      }

      if (node.OwnerDocument == null)
      {
        throw new InvalidOperationException("Failed to set attribute value! Cannot create an attribute without an owner document.");
      }

      if (node.Attributes == null)
      {
        throw new InvalidOperationException("Failed to set attribute value! The node cannot have attributes.");
      }

      // The lookup is by qualified name, and an existing attribute is updated in place, so the
      // attribute keeps its position and no duplicate is created.
      XmlNode attributeNode = node.Attributes.GetNamedItem(attributeName);

      var attribute = attributeNode as XmlAttribute;

      if (attribute == null)
      {
        attribute = node.OwnerDocument.CreateAttribute(attributeName);
        node.Attributes.Append(attribute);
      }

      // A null value is stored as an empty attribute and does not remove the attribute.
      attribute.Value = attributeValue;

      return attribute;
    }

    /// <summary>
    /// Creates a new document from the specified node.
    /// </summary>
    /// <param name="node">The xml node.</param>
    /// <returns>A new xml document with the specified node as root element.</returns>
    public static XmlDocument CreateDocumentFromNode(this XmlNode node)
    {
      var document = new XmlDocument();
      // With no resolver, external entities and DTD references in the copied XML are not fetched.
      document.XmlResolver = null;
      if (node != null)
      {
        // The copy is made by re-parsing the node's text, so the new document shares no nodes with
        // the source. Only an element node gives a well-formed root here.
        document.LoadXml(node.OuterXml);
      }

      return document;
    }

    /// <summary>
    /// Iterates all XInclude statements in a document and includes the document defined in the href attribute.
    /// </summary>
    /// <param name="node">The document.</param>
    /// <exception cref="T:System.ArgumentException">Throws an exception if the XML node is not part of a document.</exception>
    /// <remarks>
    /// This is a non-standard XInclude implementation.
    /// This method does not handle relative href attributes correctly if node/document is a standalone XmlDocument (not read from disk).
    /// </remarks>
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1650:ElementDocumentationMustBeSpelledCorrectly", Justification = "Reviewed. Suppression is OK here.")]
    public static void XInclude(this XmlNode node)
    {
      // A document node has no OwnerDocument, so the node itself is used as the document.
      XmlDocument ownerDocument = node.OwnerDocument ?? node as XmlDocument;

      if (ownerDocument == null)
      {
        throw new ArgumentException("Failed to handle XInclude elements! The XML node is not part of a document.", "node");
      }

      var xmlNamespaceManager = new XmlNamespaceManager(ownerDocument.NameTable);
      xmlNamespaceManager.AddNamespace("xi", "http://www.w3.org/2001/XInclude");

      // The query starts with "//", so it searches the whole owning document even when called on a
      // child node.
      XmlNodeList xincludes = node.SelectNodes("//xi:include", xmlNamespaceManager);

      if (xincludes == null)
      {
        return;
      }

      // Each include element stays in place, and the imported content is inserted right after it.
      // The list is copied before the loop so that nodes added later by this loop are not
      // visited.
      foreach (XmlElement xinclude in xincludes.Cast<XmlElement>().ToList())
      {
        var href = xinclude.GetAttribute("href");

        if (string.IsNullOrEmpty(href))
        {
          continue;
        }

        var includeDocument = new XmlDocument();
        includeDocument.XmlResolver = null;

        if (!Path.IsPathRooted(href))
        {
          // The href is resolved against the owning document's location. An empty BaseURI makes
          // the Uri constructor throw.
          var baseUrl = new Uri(ownerDocument.BaseURI);
          href = Path.Combine(Path.GetDirectoryName(baseUrl.LocalPath), href);
        }

        includeDocument.Load(href);

        if (includeDocument.DocumentElement == null)
        {
          continue;
        }

        // Process X-Include elements in included document
        // ReSharper disable once TailRecursiveCall
        includeDocument.XInclude();

        // The node must be imported into the target document before it can be inserted there.
        XmlNode includedDocument = ownerDocument.ImportNode(includeDocument.DocumentElement, true);

        // ReSharper disable once PossibleNullReferenceException
        xinclude.ParentNode.InsertAfter(includedDocument, xinclude);
      }
    }

    /// <summary>
    /// Gets the specified xml node as a strong type.
    /// </summary>
    /// <typeparam name="T">The type to return.</typeparam>
    /// <param name="node">The node.</param>
    /// <returns></returns>
    public static T GetAs<T>(this XmlNode node)
    {
      // A null node throws here; only GetElementAs checks for null.
      return (T)GetAs(node, typeof(T));
    }

    /// <summary>
    /// Gets the element as a strong type.
    /// </summary>
    /// <typeparam name="T">The type to return.</typeparam>
    /// <param name="node">The node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <returns></returns>
    public static T GetElementAs<T>(this XmlNode node, string elementName, T defaultValue)
    {
      if (node == null)
      {
        return defaultValue;
      }

      XmlNode element = node.SelectSingleNode(elementName);

      // An element with no children, whether empty or self-closing, gives the default and is never
      // converted.
      if ((element == null) || !element.HasChildNodes)
      {
        return defaultValue;
      }

      return (T)GetAs(element, typeof(T));
    }

    /// <summary>
    /// Gets the as a strong type.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public static object GetAs(this XmlNode node, Type type)
    {
      object result = null;

      if (type == typeof(string))
      {
        result = node.InnerText;
      }
      else if (type.IsEnum || type.IsValueType)
      {
        // This branch covers all value types, including enums and structs, and converts them from
        // the concatenated text.
        result = XmlTools.ChangeType(node.InnerText, type);
      }
      else if (type.GetInterface(typeof(IXmlSerializable).FullName) != null)
      {
        // Dynamic type / no type specified in code...
        var serializable = (IXmlSerializable)ActivatorTools.CreateInstance(type);

        using (XmlReader reader = node.CreateNavigator().ReadSubtree())
        {
          // The first Read positions the reader on the element itself, which ReadXml and
          // Deserialize need as their start point.
          reader.Read();

          serializable.ReadXml(reader);
        }

        result = serializable;
      }
      else
      {
        // Dynamic type / no type specified in code...
        var serializer = new XmlSerializer(type);

        using (XmlReader reader = node.CreateNavigator().ReadSubtree())
        {
          reader.Read();

          result = serializer.Deserialize(reader);
        }
      }

      return result;
    }

    /// <summary>
    /// Sets the element text.
    /// </summary>
    /// <param name="parentNode">The parent node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="value">The value.</param>
    /// <exception cref="T:System.ArgumentNullException">Throws an exception if the parent node is <c>null</c> or the element name is <c>null</c>.</exception>
    /// <exception cref="T:System.InvalidOperationException">Throws an exception if the element is created but no owning document was found.</exception>
    /// <returns>The changed element (if it previously existed).</returns>
    public static XmlElement SetElementText(this XmlNode parentNode, string elementName, string value)
    {
      if (parentNode == null)
      {
        throw new ArgumentNullException("parentNode");
      }

      if (elementName == null)
      {
        throw new ArgumentNullException("elementName");
      }

      // ReSharper disable once PossibleNullReferenceException
      var element = (XmlElement)parentNode.SelectSingleNode(elementName);

      // A null value never creates an element; it only removes an existing one.
      if ((element == null) && (value != null))
      {
        // ReSharper disable once PossibleNullReferenceException
        if (parentNode.OwnerDocument == null)
        {
          throw new InvalidOperationException("Failed to set element text! The node is not part of a document.");
        }

        // The element name is used both as an XPath expression and as a literal element name, so
        // it only works as a simple name.
        element = parentNode.OwnerDocument.CreateElement(elementName);
        parentNode.AppendChild(element);
      }

      // ReSharper disable once PossibleNullReferenceException
      if (element != null)
      {
        if (value == null)
        {
          // ReSharper disable once PossibleNullReferenceException
          if (element.ParentNode != null)
          {
            element.ParentNode.RemoveChild(element);
          }
        }
        else
        {
          element.InnerText = value;
        }
      }

      // After a removal this returns the element that was detached.
      return element;
    }

    /// <summary>
    /// Gets the specified xml node as a strong type.
    /// </summary>
    /// <typeparam name="T">The type to return.</typeparam>
    /// <param name="node">The node.</param>
    /// <returns></returns>
    public static T GetAs<T>(this XPathNavigator node)
    {
      return (T)GetAs(node, typeof(T));
    }

    /// <summary>
    /// Gets the element as a strong type.
    /// </summary>
    /// <typeparam name="T">The type to return.</typeparam>
    /// <param name="node">The node.</param>
    /// <param name="elementName">Name of the element.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <returns></returns>
    public static T GetElementAs<T>(this XPathNavigator node, string elementName, T defaultValue)
    {
      if (node == null)
      {
        return defaultValue;
      }

      XPathNavigator element = node.SelectSingleNode(elementName);

      // This checks only for the self-closing form, so <a></a> is not treated as empty, unlike the
      // XmlNode overload.
      if ((element == null) || element.IsEmptyElement)
      {
        return defaultValue;
      }

      return (T)GetAs(element, typeof(T));
    }

    /// <summary>
    /// Gets the as a strong type.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="type">The type.</param>
    /// <returns></returns>
    public static object GetAs(this XPathNavigator node, Type type)
    {
      object result = null;

      if (type == typeof(string))
      {
        result = GetInnerText(node);
      }
      else if (type.IsEnum || type.IsValueType)
      {
        result = XmlTools.ChangeType(GetInnerText(node), type);
      }
      else if (type.GetInterface(typeof(IXmlSerializable).FullName) != null)
      {
        // Dynamic type / no type specified in code...
        var serializable = (IXmlSerializable)ActivatorTools.CreateInstance(type);

        using (XmlReader reader = node.ReadSubtree())
        {
          reader.Read();

          serializable.ReadXml(reader);
        }

        result = serializable;
      }
      else
      {
        // Dynamic type / no type specified in code...
        var serializer = new XmlSerializer(type);

        using (XmlReader reader = node.CreateNavigator().ReadSubtree())
        {
          reader.Read();

          result = serializer.Deserialize(reader);
        }
      }

      return result;
    }

    /// <summary>
    /// Gets the text enclosed by all tags in a node.
    /// </summary>
    /// <param name="node">The navigator.</param>
    /// <returns>A <see cref="string"/> containing all text within tags within the node.</returns>
    public static string GetInnerText(this XPathNavigator node)
    {
      // Only descendant text nodes are joined. Whitespace-only and significant-whitespace nodes
      // are left out.
      return node.SelectDescendants(XPathNodeType.Text, false).Cast<XPathNavigator>().Select(n => n.Value).Join(string.Empty);
    }

    /// <summary>
    /// Converts a xml node list to an enumerable.
    /// </summary>
    /// <typeparam name="T">The type of xml node.</typeparam>
    /// <param name="nodeList">The list.</param>
    /// <returns>A IEnumerableobject.</returns>
    [NotNull]
    public static IEnumerable<T> AsEnumerable<T>(this XmlNodeList nodeList)
      where T : XmlNode
    {
      if (nodeList == null)
      {
        yield break;
      }

      // ReSharper disable once PossibleNullReferenceException
      foreach (T node in nodeList)
      {
        yield return node;
      }
    }
  }
}
