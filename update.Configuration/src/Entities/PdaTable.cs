namespace update.Configuration.Entities
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Configuration;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [ConfigurationEntity("PdaTable")]
    internal class PdaTable : EntityBase, IBuildable
    {
        public void Build()
        {
            this.Name = Caches.TableCache.Current.TableIdToInfoAreaId(this.TableId);
        }

        protected override string XmlElementName
        {
            get
            {
                return "PdaTable";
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

                case "RecordCount":
                    if (reader.IsEmptyElement)
                    {
                        this.RecordCount = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.RecordCount = reader.ReadElementContentAsInt();
                    }
                    break;

                case "Filter":
                    if (reader.IsEmptyElement)
                    {
                        this.Filter = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.Filter = reader.ReadElementContentAsString();
                    }
                    break;

                case "LinkFlags":
                    if (reader.IsEmptyElement)
                    {
                        this.LinkFlags = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.LinkFlags = reader.ReadElementContentAsInt();
                    }
                    break;

                case "Flags":
                    if (reader.IsEmptyElement)
                    {
                        this.Flags = 0;
                        reader.Read();
                    }
                    else
                    {
                        this.Flags = reader.ReadElementContentAsInt();
                    }
                    break;

                case "FilterName":
                    if (reader.IsEmptyElement)
                    {
                        this.FilterName = string.Empty;
                        reader.Read();
                    }
                    else
                    {
                        this.FilterName = reader.ReadElementContentAsString();
                    }
                    break;

                case "PdaDependentTableCollection":
                    if (this.DependentTables == null) { this.DependentTables = EntityCollection.Create<PdaDependentTable>(); }
                    EntityXmlTools.Read(reader, this.DependentTables);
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
            writer.WriteStartElement("RecordCount");
            writer.WriteValue(this.RecordCount);
            writer.WriteEndElement();
            if (this.Filter != null)
            {
                writer.WriteStartElement("Filter");
                writer.WriteValue(this.Filter);
                writer.WriteEndElement();
            }
            writer.WriteStartElement("LinkFlags");
            writer.WriteValue(this.LinkFlags);
            writer.WriteEndElement();
            writer.WriteStartElement("Flags");
            writer.WriteValue(this.Flags);
            writer.WriteEndElement();
            if (this.FilterName != null)
            {
                writer.WriteStartElement("FilterName");
                writer.WriteValue(this.FilterName);
                writer.WriteEndElement();
            }
            EntityXmlTools.Write(writer, this.DependentTables);
        }

        protected override object CreateClone()
        {
            return new PdaTable(this);
        }

        protected PdaTable(PdaTable obj) : base(obj)
        {
            if (obj == null) { throw new ArgumentNullException("obj"); }
            this.TableId = obj.TableId;
            this.RecordCount = obj.RecordCount;
            this.Filter = obj.Filter;
            this.LinkFlags = obj.LinkFlags;
            this.Flags = obj.Flags;
            this.FilterName = obj.FilterName;
            if (obj.DependentTables != null) { this.DependentTables = (IEntityCollection<PdaDependentTable>)obj.DependentTables.Clone(); }
        }

        public PdaTable() : base() { }

        public int TableId { get; set; }
        public int RecordCount { get; set; }
        public string Filter { get; set; }
        public int LinkFlags { get; set; }
        public int Flags { get; set; }
        public string FilterName { get; set; }
        public IEntityCollection<PdaDependentTable> DependentTables { get; set; }
    }
}
