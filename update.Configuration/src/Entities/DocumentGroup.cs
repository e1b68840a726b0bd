namespace update.Configuration.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Configuration;
    using System.Linq;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("DocumentGroup")]
    internal class DocumentGroup : EntityBase
    {
        public Document GetDocumentById(int documentId)
        {
            if (Documents != null)
            {
                return Documents.FirstOrDefault(d => d.DocumentId == documentId);
            }
            return null;
        }

        /// <summary>
        /// Returns the first document with the same name or <code>null</code> if there is none.
        /// </summary>
        /// <param name="name">Name must be set. <code>null</code> is not a valid value.</param>
        public Document GetDocumentByName(string name)
        {
            if (name == null) { return null; }
            if (Documents != null)
            {
                return Documents.FirstOrDefault(d => String.CompareOrdinal(d.Name, name) == 0);
            }
            return null;
        }

        protected override string XmlElementName
        {
            get
            {
                return "DocumentGroup";
            }
        }

        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            switch (reader.Name)
            {
                case "TableId":
                    if (reader.IsEmptyElement)
                    {
                        this.TableId = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.TableId = reader.ReadElementContentAsInt();
                    }
                    break;

                case "Description":
                    if (reader.IsEmptyElement)
                    {
                        this.Description = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Description = reader.ReadElementContentAsString();
                    }
                    break;

                case "DocumentCollection":
                    if (this.Documents == null) { this.Documents = EntityCollection.Create<Document>(); }
                    EntityXmlTools.Read(reader, this.Documents);
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(System.Xml.XmlWriter writer)
        {
            base.WriteXmlElements(writer);
            writer.WriteStartElement("TableId");
            writer.WriteValue(this.TableId);
            writer.WriteEndElement();
            if (this.Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(this.Description);
                writer.WriteEndElement();
            }
            EntityXmlTools.Write(writer, this.Documents);
        }

        protected override object CreateClone()
        {
            return new DocumentGroup(this);
        }

        protected DocumentGroup(DocumentGroup obj) : base(obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            this.TableId = obj.TableId;
            this.Description = obj.Description;
            if (obj.Documents != null) { this.Documents = (IEntityCollection<Document>)obj.Documents.Clone(); }
        }

        public DocumentGroup() : base() { this.TableId = -1; }

        public int TableId { get; set; }
        public string Description { get; set; }
        public IEntityCollection<Document> Documents { get; set; }
    }
}
