/*
 * Lazily loads a format definition's XML and exposes its version, header and typed body. AssertXml
 * picks the XML text from the first available source: text supplied through ReadXml, the formats
 * service's stored contents for a record id, or a fresh template from the service for a format
 * type; if none yields XML, the text is an empty string. On first access the text is parsed into
 * an XmlDocument and validated to have a FormatDefinition root and a body node. Version, header
 * and body are each deserialized on first use and cached. WriteXml either emits the text untouched
 * or, once the document has been parsed, first writes the cached parts back into it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;

namespace update.Crm.Formats {
    public class FormatContents<T> : IFormatContents<T>, IXmlSerializable
        where T : class, IFormatBody, new() {
        private readonly IServiceLocator _services;
        private FormatReadOptions _options = FormatReadOptions.Default;
        private T _body;
        /// <summary>
        /// Set once the XML has been fetched from the formats service for _recordId; AssertRecordId
        /// then returns _recordId without parsing anything.
        /// </summary>
        private bool _isRead;

        private System.Xml.XmlDocument _document;
        private FormatType _formatType;
        private FormatHeader _header;
        /// <summary>
        /// Null means the id is still unknown: it is later taken from the root id attribute, or
        /// else becomes RecordId.Invalid.
        /// </summary>
        private RecordId? _recordId;
        private FormatVersion _version;
        /// <summary>
        /// Null means no source has been tried yet; an empty string means every source was tried
        /// and none produced XML.
        /// </summary>
        private string _xml;

        public FormatContents(IServiceLocator services) {
            if (services == null) {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        /// <summary>
        /// The contents for this record are not fetched here but on first access, through
        /// AssertXml.
        /// </summary>
        public FormatContents(IServiceLocator services, RecordId recordId) {
            if (services == null) {
                throw new ArgumentNullException("services");
            }
            if (recordId.IsInvalid) {
                throw new ArgumentException("The record id must not be invalid.", "recordId");
            }
            _services = services;
            _recordId = recordId;
        }

        /// <summary>
        /// With no record id, AssertXml asks the service for new contents of this type when they
        /// are first needed.
        /// </summary>
        public FormatContents(IServiceLocator services, FormatType formatType) {
            if (services == null) {
                throw new ArgumentNullException("services");
            }
            if (formatType == FormatType.None || formatType == FormatType.Illegal) {
                throw new ArgumentException("The format type must not be None or Illegal.", "formatType");
            }
            _services = services;
            _formatType = formatType;
        }

        public FormatReadOptions Options {
            get { return _options; }
            set {
                // Changing the options does not drop cached XML; they only affect a later read
                // from the formats service.
                if(_options == value) {
                    return;
                }
                _options = value;
            }
        }

        public RecordId RecordId {
            get { return AssertRecordId(); }
            // Only RecordId.Invalid is accepted, which makes UpdateXmlDocument write id "0" on the
            // next write.
            set {
                if(!value.IsInvalid) {
                    throw new InvalidOperationException("The record id of format contents can only be set to RecordId.Invalid.");
                }
                _recordId = value;
            }
        }

        public FormatType FormatType {
            get { return AssertFormatType(); }
        }


        // IFormatContents
        public IFormatVersion Version {
            get { return AssertVersion(); }
        }

        public IFormatHeader Header {
            get { return AssertHeader(); }
        }

        public T Body {
            get { return AssertBody(); }
        }

        // IXmlSerializable
        public XmlSchema GetSchema() {
            return null;
        }

        public void ReadXml(XmlReader reader) {
            if(reader == null) {
                throw new ArgumentNullException("reader");
            }
            // The whole element is captured as text; parsing is deferred until a part is first
            // accessed.
            var xml = XmlTools.ReadAllXml(reader, false);
            ReadXml(xml);
        }

        public void ReadXml(string xml) {
            // Clear drops every cached part and the record id, so the new text is used from
            // scratch on the next access.
            Clear();
            _xml = xml;
        }

        public void WriteXml(XmlWriter writer) {
            if (writer == null) {
                throw new ArgumentNullException("writer");
            }
            // A null document means no version, header or body has been loaded (each one parses
            // the document first), so nothing can have changed and the text is written raw.
            bool isDirty = (_document == null);
            string xml = AssertXml();
            if (isDirty) {
                writer.WriteRaw(xml);
            } else {
                // Parts may have been modified through their objects, so they are written back
                // into the document before it is emitted.
                UpdateXmlDocument();
                _document.WriteTo(writer);
            }
        }

        public override string ToString() {
            return string.Format(CultureInfo.CurrentCulture, "{0}/{1}", _formatType, _recordId);
        }

        #region private

        /// <summary>
        /// Replaces the id, version, header and body in the parsed document with the cached
        /// objects, then refreshes _xml from the result.
        /// </summary>
        private void UpdateXmlDocument() {
            XmlElement documentElement = AssertXmlDocument().DocumentElement;
            if (documentElement == null) {
                throw new InvalidOperationException("Cannot update format xml because the root xml element is missing.");
            }

            // id
            documentElement.SetAttributeValue("id", RecordId.IsInvalid ? "0" : RecordId.ToInt64().ToString());

            // version
            XmlNode versionNode = documentElement.SelectSingleNode(FormatVersion.XmlElementName);
            // ReplaceRange(nav) replaces just the existing Version node with whatever
            // version.WriteXml writes; if the document has no Version element, none is added.
            FormatVersion version = AssertVersion();
            if (version != null && versionNode != null) {
                var nav = versionNode.CreateNavigator();
                Assumes.NotNull(nav);
                using(var xmlwriter = nav.ReplaceRange(nav)) {
                    version.WriteXml(xmlwriter);
                    xmlwriter.Close();
                }
            }

            // header
            XmlNode headerNode = documentElement.SelectSingleNode("FormatHeader");
            // As with the version, the header is replaced only where a FormatHeader element
            // already exists.
            var header = AssertHeader();
            if(header != null && headerNode != null) {
                var nav = headerNode.CreateNavigator();
                Assumes.NotNull(nav);
                using (var xmlwriter = nav.ReplaceRange(nav)) {
                    header.WriteXml(xmlwriter);
                    xmlwriter.Close();
                }
            }

            // body
            XmlNode bodyNode = XmlFormatBody.SelectFormatBodyNode(documentElement);
            T body = AssertBody();
            if (body != null) {
                if (bodyNode != null) {
                    var nav = bodyNode.CreateNavigator();
                    using(var xmlwriter = nav.ReplaceRange(nav)) {
                        ((IXmlSerializable)body).WriteXml(xmlwriter);
                        xmlwriter.Close();
                    }
                }
                else {
                    // When the body node can no longer be found by name, the body is appended
                    // after the root's last child instead.
                    using (var xmlwriter = documentElement.LastChild.CreateNavigator().InsertAfter()) {
                        ((IXmlSerializable)body).WriteXml(xmlwriter);
                        xmlwriter.Close();
                    }
                }
            }
            else {
                documentElement.RemoveChild(bodyNode);
            }
            // Keeps _xml in step with the document, so later raw writes see the updated contents.
            _xml = _document.OuterXml;
        }

        private XmlDocument AssertXmlDocument() {
            if(_document != null) {
                return _document;
            }
            // Resolving external resources is disabled by the null XmlResolver. The document is
            // created before validation, and empty text leaves it without a root, which makes
            // ValidateXml throw.
            _document = new XmlDocument { XmlResolver = null };
            var xml = AssertXml();
            if (!string.IsNullOrEmpty(xml)) {
                _document.LoadXml(xml);
            }
            ValidateXml();
            // The id attribute is read only when no record id is known; for example, a root with
            // id="42" yields RecordId.FromInt64(42).
            if (_recordId.HasValue || (_document.DocumentElement == null)) {
                return _document;
            }
            if (_document != null && _document.DocumentElement != null) {
                var attr = _document.DocumentElement.Attributes["id"];
                if (attr != null) {
                    _recordId = RecordId.FromInt64(XmlConvert.ToInt64(attr.Value));
                }
            }
            return _document;
        }

        /// <summary>
        /// Fetches the text once and caches it. A record id is tried first, then the format type,
        /// and an empty string is the last resort.
        /// </summary>
        private string AssertXml() {
            if(_xml != null) {
                return _xml;
            }
            var formatsService = _services.Get<IFormatsService>();
            if (_recordId.HasValue) {
                _xml = formatsService.ReadContentsAsXml(_recordId.Value, Options);
                // When the service has no contents for the id, the id is marked Invalid, and a
                // template for the format type is tried next.
                if (_xml == null) {
                    _recordId = RecordId.Invalid;
                }
                _isRead = true;
            }
            if (_xml == null && _formatType != FormatType.None) {
                _xml = formatsService.CreateContentsAsXml(_formatType);
            }
            if(_xml == null) {
                _xml = string.Empty;
            }
            return _xml;
        }

        private RecordId AssertRecordId() {
            // The shortcut applies only after a service read. Otherwise the text is ensured first,
            // and when no id is known the document is parsed so that its root id attribute can
            // supply one.
            if(_recordId != null && _isRead) {
                return _recordId.Value;
            }
            AssertXml();
            if (_recordId == null) {
                AssertXmlDocument();
            }
            if(_recordId == null) {
                _recordId = RecordId.Invalid;
            }
            return _recordId.Value;
        }

        /// <summary>
        /// Throws InvalidOperationException unless a document with a FormatDefinition root and a
        /// body node, located through XmlFormatBody.SelectFormatBodyNode, is loaded.
        /// </summary>
        private void ValidateXml() {
            if (_document == null) {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No xml document has been loaded for format '{0}'.", this));
            }
            XmlElement rootElement = _document.DocumentElement;
            if (rootElement== null) {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to load the xml document for format '{0}'. The root xml element is missing!", this));
            }
            if (string.Compare(rootElement.LocalName, "FormatDefinition", StringComparison.Ordinal) != 0) {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The root xml element of format '{0}' is expected to be named <FormatDefinition /> but was <{1} />.!", this, rootElement.LocalName));
            }
            if (XmlFormatBody.SelectFormatBodyNode(rootElement) == null) {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Format '{0}' does not contain the required xml element of the format body.", this));
            }
        }

        private FormatHeader AssertHeader() {
            if (_header != null) {
                return _header;
            }
            // Seeded from the _formatType field rather than AssertFormatType, so it is None for
            // instances built from a record id until the FormatHeader element fills it in.
            _header = new FormatHeader { FormatType = _formatType };
            XmlDocument format = AssertXmlDocument();
            if (format.DocumentElement == null) {
                return _header;
            }
            XmlNode headerNode = format.DocumentElement.SelectSingleNode("FormatHeader");
            if (headerNode == null) {
                return _header;
            }
            // make behavior predictable
            using (var reader = new XmlNodeReader(headerNode)) {
                reader.MoveToContent();
                _header.ReadXml(reader);
            }
            return _header;
        }

        private FormatVersion AssertVersion() {
            if                                                     (_version != null) {
                return _version;
            }
            // Same pattern as AssertHeader: created empty, then filled from the Version element
            // when one exists.
            _version = new FormatVersion();
            XmlDocument format = AssertXmlDocument();
            if (format.DocumentElement == null) {
                return _version;
            }
            XmlNode versionNode = format.DocumentElement.SelectSingleNode(FormatVersion.XmlElementName);
            if (versionNode == null) {
                return _version;
            }
            // make behavior predictable
            using (var reader = new XmlNodeReader(versionNode)) {
                reader.MoveToContent();
                _version.ReadXml(reader);
            }
            return _version;
        }

        private T AssertBody() {
            if(_body != null) {
                return _body;
            }
            // The body is created through T's parameterless constructor and given the whole
            // document, so that it can locate its own node.
            _body = new T();
            LoadBody((IXmlSerializable)_body);
            return _body;
        }

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters", Justification="One day we might use additional properties on IFormatBody!")]
        private void LoadBody(IXmlSerializable body) {
            if (body == null) {
                throw new ArgumentNullException("body");
            }
            XmlDocument format = AssertXmlDocument();
            if (format.DocumentElement == null) {
                return;
            }
            // The reader covers the entire FormatDefinition element, not just the body node.
            using (var reader = new XmlNodeReader(format.DocumentElement)) {
                reader.MoveToContent();
                body.ReadXml(reader);
            }
        }

        private FormatType AssertFormatType() {
            // When no type is known, it comes from the root type attribute; for example, type="7"
            // gives (FormatType)7, while a missing or non-digit value throws.
            if (_formatType != FormatType.None) {
                return _formatType;
            }
            XmlElement documentElement = AssertXmlDocument().DocumentElement;
            if(documentElement == null) {
                throw new InvalidOperationException("The format has no format type set.");
            }
            string typeAsString = documentElement.GetAttributeValue("type");
            if (string.IsNullOrEmpty(typeAsString) || !typeAsString.IsDigit()) {
                throw new InvalidOperationException("Invalid or missing attribute type.");
            }
            _formatType = (FormatType) int.Parse(typeAsString, CultureInfo.CurrentCulture);
            return _formatType;
        }

        /// <summary>
        /// _formatType and _options are kept, so an instance created for a format type can still
        /// fetch a template after a reset.
        /// </summary>
        private void Clear() {
            _document = null;
            _xml = null;
            _header = null;
            _version = null;
            _body = default(T);
            _isRead = false;
            _recordId = null;
        }

        #endregion
    }
}
