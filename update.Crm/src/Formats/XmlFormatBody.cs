/*
 * Holds a format body as an XmlDocument loaded by either ReadXml overload, and locates the body
 * node inside it. XmlNode finds that node with SelectFormatBodyNode and caches it, and WriteXml
 * writes only that node, not the whole document.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Lib.Xml;
using update.Crm.Contracts.Formats;

namespace update.Crm.Formats
{
    
    public class XmlFormatBody : IXmlFormatBody, IFormatBody, IXmlSerializable
    {
        private XmlDocument _document;
        private XmlNode _node;

        public XmlNode XmlNode {
            get {
                // Re-selects when nothing is cached or the cached node has been detached
                // (ParentNode is null), as happens after a ReplaceSelf.
                if (_node == null || _node.ParentNode == null) {
                    _node = _document == null ? null : SelectFormatBodyNode(_document.DocumentElement);
                }
                return _node;
            }
        }

        /// <summary>
        /// A root other than FormatDefinition is itself the body. Otherwise the child named by the
        /// root's name attribute is the body; for example, name="Query" selects &lt;Query&gt;. A
        /// missing name yields null.
        /// </summary>
        internal static XmlNode SelectFormatBodyNode(XmlNode rootNode) {
            if(rootNode == null) {
                return null;
            }
            if (string.Compare(rootNode.LocalName, "FormatDefinition", StringComparison.Ordinal) != 0) {
                return rootNode;
            }
            string formatCategory = rootNode.GetAttributeValue("name");
            if(!string.IsNullOrEmpty(formatCategory)) {
                return rootNode.SelectSingleNode(formatCategory);
            }
            return null;
        }

        public XmlSchema GetSchema() {
            return null;
        }

        public void WriteXml(XmlWriter writer) {
            if(writer == null) {
                throw new ArgumentNullException("writer");
            }
            // Writing before any ReadXml throws, while a loaded document without a root writes
            // nothing.
            if(_document == null) {
                throw new InvalidOperationException("The format body has not been loaded yet.");
            }
            if(_document.DocumentElement == null) {
                return;
            }
            var node = XmlNode;
            if(node != null) {
                node.WriteTo(writer);
            }
        }

        public void ReadXml(XmlReader reader) {
            if(reader == null) {
                throw new ArgumentNullException("reader");
            }
            _document = new XmlDocument();
            _document.Load(reader);
        }

        public void ReadXml(string xml) {
            _document = new XmlDocument { XmlResolver = null };
            // Null text leaves an empty document, whose XmlNode is then null.
            if(xml != null) {
                _document.LoadXml(xml);
            }
        }
    }
}
