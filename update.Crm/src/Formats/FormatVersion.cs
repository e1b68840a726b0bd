/*
 * Holds the version block of a format definition and maps it to and from XML. ReadXml clears every
 * field, then reads the children of the Version element by name in any order, skipping unknown
 * ones. Vertical and LangId are parsed as integers into VerticalType and LanguageCode. WriteXml
 * writes every child, in a fixed order, inside a Version element, so a read followed by a write
 * drops any unknown children.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib.Contracts;
using update.Crm.Contracts.Formats;

namespace update.Crm.Formats {

    [XmlRoot(XmlElementName)]
    public sealed class FormatVersion : IXmlSerializable, IFormatVersion {
        /// <summary>
        /// Names both the outer element and the inner child that holds InternalVersion, giving the
        /// nesting &lt;Version&gt;&lt;Version&gt;…&lt;/Version&gt;&lt;/Version&gt;.
        /// </summary>
        public const string XmlElementName = "Version";
        private VerticalType _vertical;
        private string _internalVersion;
        private LanguageCode _language = LanguageCode.Invalid;
        private string _customer;
        private string _user;
        private string _internalFormatVersion;
        private string _root;

        public VerticalType Vertical {
            get { return _vertical; }
            set { _vertical = value; }
        }

        public string InternalVersion {
            get { return _internalVersion; }
            set { _internalVersion = value; }
        }

        public LanguageCode Language {
            get { return _language; }
            set { _language = value; }
        }

        public string Customer {
            get { return _customer; }
            set { _customer = value; }
        }

        public string User {
            get { return _user; }
            set { _user = value; }
        }

        public string InternalFormatVersion {
            get { return _internalFormatVersion; }
            set { _internalFormatVersion = value; }
        }

        public string Root {
            get { return _root; }
            set { _root = value; }
        }

        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            if (reader == null) {
                throw new ArgumentNullException("reader");
            }
            Clear();
            // Must be checked before ReadStartElement consumes the element: an empty <Version/>
            // has no end tag to read.
            bool isEmptyBody = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmptyBody) {
                // IsStartElement moves past whitespace; the loop ends at the closing tag, which
                // ReadEndElement then consumes.
                while (reader.IsStartElement()) {
                    switch (reader.Name) {
                        case "Vertical":
                            // ReadElementContentAsInt throws when the content is not an integer.
                            _vertical = (VerticalType)reader.ReadElementContentAsInt();
                            break;
                        case XmlElementName:
                            _internalVersion = reader.ReadElementString();
                            break;
                        case "LangId":
                            _language = (LanguageCode)reader.ReadElementContentAsInt();
                            break;
                        case "Customer":
                            _customer = reader.ReadElementString();
                            break;
                        case "User":
                            _user = reader.ReadElementString();
                            break;
                        case "Format":
                            _internalFormatVersion = reader.ReadElementString();
                            break;
                        case "Root":
                            _root = reader.ReadElementString();
                            break;
                        default:
                            // Skipping elements not listed here lets the loop continue past them
                            // instead of stalling on an unread node.
                            reader.Skip();
                            break;
                    }
                }
                reader.ReadEndElement();
            }
        }

        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement(XmlElementName);
            // Enums are written as integers, matching how ReadXml parses them.
            writer.WriteElementString("Vertical", ((int)_vertical).ToString());
            writer.WriteElementString(XmlElementName, _internalVersion);
            writer.WriteElementString("LangId", ((int)_language).ToString());
            writer.WriteElementString("Customer", _customer);
            writer.WriteElementString("User", _user);
            writer.WriteElementString("Format", _internalFormatVersion);
            writer.WriteElementString("Root", _root);
            writer.WriteEndElement();
        }

        public void Clear() {
            // Also called at the start of ReadXml, so that elements missing from the input don't
            // keep earlier values.
            _vertical = VerticalType.Undefined;
            _internalVersion = null;
            _language = LanguageCode.Invalid;
            _customer = null;
            _user = null;
            _internalFormatVersion = null;
            _root = null;
        }
    }
    
}
