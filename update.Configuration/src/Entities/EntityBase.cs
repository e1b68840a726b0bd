/*
 * Base class for configuration entities. It holds the shared identity fields (Id, ConfigId,
 * VerticalId, Name, SubName) and runs XML reading, XML writing and cloning through overridable
 * steps. ReadXml reads the identity attributes, then passes each child element to ReadXmlElement
 * until the end tag; the shown derived classes switch on the element name and fall back to the
 * base, which skips unknown elements. WriteXml writes the element, the identity attributes and
 * then the derived elements. Clone calls the derived CreateClone and then OnPostCreateClone. The
 * value -1 marks an unset identifier.
 */
namespace update.Configuration.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using update.Lib.Xml;
    using update.Configuration.Contracts;

    internal abstract class EntityBase : IEntity, IXmlSerializable, ICloneable, IConfigAndVerticalId, IConfigId, IVerticalId
    {
        protected abstract string XmlElementName { get; }

        protected EntityBase()
        {
            this.Id = -1;
        }

        /// <summary>
        /// Name and SubName are copied through their virtual setters, so a derived override of them
        /// runs before the derived copy constructor body has set that class's own fields.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Derived classes overriding properties Name and/or SubName have to take care of having an appropriate copy constructor!")]
        protected EntityBase(EntityBase obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            this._verticalId = obj._verticalId;
            this._configId = obj._configId;
            this.Id = obj.Id;
            this.Name = obj.Name;
            this.SubName = obj.SubName;
            this.LastModifyTime = obj.LastModifyTime;
            this.OverrideMissedChanges = obj.OverrideMissedChanges;
        }

        /// <summary>
        /// -1 means unset. WriteXmlAttributes leaves out a negative ConfigId, and
        /// ReadXmlElementAttributes turns a missing attribute back into -1, so an unset value stays
        /// unset through a write and read.
        /// </summary>
        private int _configId = -1;

        public virtual int VerticalId
        {
            get
            {
                return this._verticalId;
            }
            set
            {
                this._verticalId = value;
            }
        }

        public string LastModifyTime { get; set; }

        public bool OverrideMissedChanges { get; set; }

        private int _verticalId = -1;

        public int ConfigId
        {
            get
            {
                return this._configId;
            }
            set
            {
                this._configId = value;
            }
        }

        public int Id { get; set; }

        [DataMemberAttribute(EmitDefaultValue = false)]
        public virtual string Name { get; set; }

        [DataMemberAttribute(EmitDefaultValue = false)]
        public virtual string SubName { get; set; }

        public virtual XmlSchema GetSchema() { return null; }

        /// <summary>
        /// IsEmptyElement is captured before ReadStartElement, because that call moves past the
        /// element and the flag would then describe the next node. For an empty element such as
        /// &lt;X/&gt;, neither the child loop nor ReadEndElement runs, because there is no end tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader == null) { throw new ArgumentNullException("reader"); }
            this.OnPreReadXml(reader);
            reader.MoveToContent();
            bool isEmpty = reader.IsEmptyElement;
            this.ReadXmlElementAttributes(reader);
            reader.ReadStartElement(this.XmlElementName);
            if (!isEmpty)
            {
                // Each ReadXmlElement override must consume its whole element, either by reading
                // its content or by skipping it; if it does not, this loop sees the same element
                // again. IsStartElement also moves past whitespace and comments.
                while (reader.IsStartElement())
                {
                    this.ReadXmlElement(reader);
                }
                reader.ReadEndElement();
            }
            this.OnPostReadXml(reader);
            // Runs after OnPostReadXml, once every attribute and child element has been read.
            OnPostRead();
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            if (writer == null) { throw new ArgumentNullException("writer"); }
            this.OnPreWriteXml(writer);
            writer.WriteStartElement(this.XmlElementName);
            this.WriteXmlAttributes(writer);
            this.WriteXmlElements(writer);
            writer.WriteEndElement();
            this.OnPostWriteXml(writer);
        }

        /// <summary>
        /// The result is whatever CreateClone returns. The base version throws
        /// NotSupportedException, so a type that does not override CreateClone cannot be cloned.
        /// </summary>
        public object Clone()
        {
            var result = this.CreateClone();
            this.OnPostCreateClone(result);
            return result;
        }

        protected virtual object CreateClone()
        {
            throw new NotSupportedException("This object is not cloneable.");
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "ConfigId: {0}, VerticalId: {1}, Name: {2}, SubName: {3}, Id: {4}", this._configId, this._verticalId, this.Name, this.SubName, this.Id);
        }

        /// <summary>
        /// A missing attribute resets its value (integers to -1, strings to null), so reading into
        /// a reused instance never keeps old identity values.
        /// </summary>
        protected virtual void ReadXmlElementAttributes(XmlReader reader)
        {
            if (reader.MoveToAttribute("VerticalId"))
            {
                this.VerticalId = reader.ReadContentAsInt();
            }
            else
            {
                this.VerticalId = -1;
            }

            if (reader.MoveToAttribute("ConfigId"))
            {
                this.ConfigId = reader.ReadContentAsInt();
            }
            else
            {
                this.ConfigId = -1;
            }

            if (reader.MoveToAttribute("Id"))
            {
                this.Id = reader.ReadContentAsInt();
            }
            else
            {
                this.Id = -1;
            }

            if (reader.MoveToAttribute("Name"))
            {
                this.Name = reader.ReadContentAsString();
            }
            else
            {
                this.Name = null;
            }

            if (reader.MoveToAttribute("SubName"))
            {
                this.SubName = reader.ReadContentAsString();
            }
            else
            {
                this.SubName = null;
            }

            // Moves the reader back from the last attribute to the element node, which the hook
            // and the later ReadStartElement in ReadXml both expect.
            reader.MoveToElement();
            OnReadXmlElementAttributes(reader);
        }

        protected virtual void ReadXmlElement(XmlReader reader)
        {
            OnReadXmlElement(reader);
        }

        /// <summary>
        /// Mirrors ReadXmlElementAttributes. For example, Id 0 is written as Id="0", while Id -1 is
        /// left out and reads back as -1. VerticalId and ConfigId are written from their fields,
        /// not their properties.
        /// </summary>
        protected virtual void WriteXmlAttributes(XmlWriter writer)
        {
            if (this._verticalId >= 0) { writer.WriteAttributeString("VerticalId", XmlConvert.ToString(this._verticalId)); }
            if (this._configId >= 0) { writer.WriteAttributeString("ConfigId", XmlConvert.ToString(this._configId)); }
            if (this.Id >= 0) { writer.WriteAttributeString("Id", XmlConvert.ToString(this.Id)); }
            writer.WriteAttributeStringIfNotNull("Name", this.Name);
            writer.WriteAttributeStringIfNotNull("SubName", this.SubName);

            OnWriteXmlElementAttributes(writer);
        }

        protected virtual void WriteXmlElements(XmlWriter writer)
        {
            OnWriteXmlElements(writer);
        }

        protected virtual void OnReadXmlElementAttributes(XmlReader reader) { }
        /// <summary>
        /// The default for unrecognised child elements: Skip moves past the element and all its
        /// descendants, which keeps the ReadXml loop moving forward.
        /// </summary>
        protected virtual void OnReadXmlElement(XmlReader reader) { reader.Skip(); }
        protected virtual void OnPreReadXml(XmlReader reader) { }
        protected virtual void OnPostReadXml(XmlReader reader) { }
        protected virtual void OnPreWriteXml(XmlWriter writer) { }
        protected virtual void OnPostWriteXml(XmlWriter writer) { }
        protected virtual void OnWriteXmlElements(XmlWriter writer) { }
        protected virtual void OnWriteXmlElementAttributes(XmlWriter writer) { }
        protected virtual void OnPostCreateClone(object clonedValue) { }
        public virtual void OnPostRead() { }
    }
}
