/*
 * Provides two pass-through bases for XML input and output. XmlWrappingWriter forwards every
 * abstract XmlWriter member to an inner writer, and XmlWrappingReader does the same for XmlReader.
 * Subclasses override only the calls they want to change and reach the inner object through the
 * protected Writer or Reader property. Disposing either wrapper closes its inner object.
 */
namespace update.Lib.Xml
{
    using System;
    using System.Xml;

    /// <summary>
    /// An XmlWriter that passes every call on to the writer it wraps; subclasses add their own
    /// Write methods. With validate, the wrapped writer is put behind a conformance-checking writer.
    /// </summary>
    public class XmlWrappingWriter : XmlWriter
    {
        public XmlWrappingWriter(XmlWriter writer, bool validate)
        {
            if (writer == null) throw new ArgumentNullException("writer");
            // With validate, XmlWriter.Create puts a checking writer in front. Auto conformance
            // allows either a document or a fragment, and CheckCharacters makes characters that
            // are illegal in XML throw. Writer is then that checking writer, not the one passed
            // in.
            Writer = validate ? Create(writer, new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Auto, CheckCharacters = true }) : writer;
        }

        /// <summary>
        /// This is set once in the constructor. Subclasses write through it, so their output passes
        /// the same checks.
        /// </summary>
        protected XmlWriter Writer { get; private set; }

        /// <summary>
        /// These members report the state of Writer, so with validate they describe the checking
        /// writer.
        /// </summary>
        public override XmlWriterSettings Settings { get { return Writer.Settings; } }
        public override WriteState WriteState { get { return Writer.WriteState; } }
        public override string XmlLang { get { return Writer.XmlLang; } }
        public override XmlSpace XmlSpace { get { return Writer.XmlSpace; } }
        public override void Flush() { Writer.Flush(); }
        public override string LookupPrefix(string ns) { return Writer.LookupPrefix(ns); }
        public override void WriteBase64(byte[] buffer, int index, int count) { Writer.WriteBase64(buffer, index, count); }
        public override void WriteCData(string text) { Writer.WriteCData(text); }
        public override void WriteCharEntity(char ch) { Writer.WriteCharEntity(ch); }
        public override void WriteChars(char[] buffer, int index, int count) { Writer.WriteChars(buffer, index, count); }
        public override void WriteComment(string text) { Writer.WriteComment(text); }
        public override void WriteDocType(string name, string pubid, string sysid, string subset) { Writer.WriteDocType(name, pubid, sysid, subset); }
        public override void WriteEndAttribute() { Writer.WriteEndAttribute(); }
        public override void WriteEndDocument() { Writer.WriteEndDocument(); }
        public override void WriteEndElement() { Writer.WriteEndElement(); }
        public override void WriteEntityRef(string name) { Writer.WriteEntityRef(name); }
        public override void WriteFullEndElement() { Writer.WriteFullEndElement(); }
        public override void WriteProcessingInstruction(string name, string text) { Writer.WriteProcessingInstruction(name, text); }
        public override void WriteRaw(char[] buffer, int index, int count) { Writer.WriteRaw(buffer, index, count); }
        public override void WriteRaw(string data) { Writer.WriteRaw(data); }
        public override void WriteStartAttribute(string prefix, string localName, string ns) { Writer.WriteStartAttribute(prefix, localName, ns); }
        public override void WriteStartDocument() { Writer.WriteStartDocument(); }
        public override void WriteStartDocument(bool standalone) { Writer.WriteStartDocument(standalone); }
        /// <summary>
        /// Convenience members that XmlWriter implements itself, such as WriteElementString and
        /// WriteAttributeString, are built on these overrides and so also reach Writer.
        /// </summary>
        public override void WriteStartElement(string prefix, string localName, string ns) { Writer.WriteStartElement(prefix, localName, ns); }
        public override void WriteString(string text) { Writer.WriteString(text); }
        public override void WriteSurrogateCharEntity(char lowChar, char highChar) { Writer.WriteSurrogateCharEntity(lowChar, highChar); }
        public override void WriteWhitespace(string ws) { Writer.WriteWhitespace(ws); }

        protected override void Dispose(bool disposing)
        {
            // The inner writer is closed only on an explicit dispose. Without validate, that is
            // the caller's own writer, which cannot be written to afterwards.
            if (disposing) Writer.Close();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// An XmlReader that passes every call on to the reader it wraps.
    /// </summary>
    public class XmlWrappingReader : XmlReader
    {
        public XmlWrappingReader(XmlReader reader)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            // This is set once; subclasses read through the protected Reader.
            Reader = reader;
        }

        protected XmlReader Reader { get; private set; }

        /// <summary>
        /// Every property reports the inner reader's current node, so the wrapper and the inner
        /// reader always stand on the same node.
        /// </summary>
        public override int AttributeCount { get { return Reader.AttributeCount; } }
        public override string BaseURI { get { return Reader.BaseURI; } }
        public override int Depth { get { return Reader.Depth; } }
        public override bool EOF { get { return Reader.EOF; } }
        public override bool IsEmptyElement { get { return Reader.IsEmptyElement; } }
        public override string LocalName { get { return Reader.LocalName; } }
        public override string NamespaceURI { get { return Reader.NamespaceURI; } }
        public override XmlNameTable NameTable { get { return Reader.NameTable; } }
        public override XmlNodeType NodeType { get { return Reader.NodeType; } }
        public override string Prefix { get { return Reader.Prefix; } }
        public override ReadState ReadState { get { return Reader.ReadState; } }
        public override string Value { get { return Reader.Value; } }
        public override string GetAttribute(int i) { return Reader.GetAttribute(i); }
        public override string GetAttribute(string name) { return Reader.GetAttribute(name); }
        public override string GetAttribute(string name, string namespaceURI) { return Reader.GetAttribute(name, namespaceURI); }
        public override string LookupNamespace(string prefix) { return Reader.LookupNamespace(prefix); }
        /// <summary>
        /// Attribute moves shift the inner reader's position, and the node properties above follow
        /// it.
        /// </summary>
        public override bool MoveToAttribute(string name) { return Reader.MoveToAttribute(name); }
        public override bool MoveToAttribute(string name, string ns) { return Reader.MoveToAttribute(name, ns); }
        public override bool MoveToElement() { return Reader.MoveToElement(); }
        public override bool MoveToFirstAttribute() { return Reader.MoveToFirstAttribute(); }
        public override bool MoveToNextAttribute() { return Reader.MoveToNextAttribute(); }
        /// <summary>
        /// Members that XmlReader implements on top of these, such as ReadElementContentAsString or
        /// Skip, also move the inner reader.
        /// </summary>
        public override bool Read() { return Reader.Read(); }
        public override bool ReadAttributeValue() { return Reader.ReadAttributeValue(); }
        public override void ResolveEntity() { Reader.ResolveEntity(); }

        protected override void Dispose(bool disposing)
        {
            // As with the writer, disposing closes the wrapped reader.
            if (disposing) Reader.Close();
            base.Dispose(disposing);
        }
    }
}
