using System;
using System.Linq;
using update.Configuration.Caches;
using update.Configuration.Contracts;
using update.Lib.Contracts;
using System.Xml;

namespace update.Configuration.Entities
{
    /// <summary>
    /// Class Link.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
    [ConfigurationEntityAttribute("Link")]
    internal class Link : EntityBase, IBuildable
    {
        #region fields

        public int TableId {
            get;
            set;
        }

        public int RelatedTableId
        {
            get;
            set;
        }

        public int LinkId
        {
            get;
            set;
        }

        public int TextGroupId
        {
            get;
            set;
        }

        public int TextId
        {
            get;
            set;
        }

        public string InfoAreaId
        {
            get;
            set;
        }

        public string RelatedInfoAreaId
        {
            get;
            set;
        }
        #endregion

        #region build
        /// <summary>
        /// Builds this instance.
        /// </summary>
        public void Build()
        {
            TableCache cache = TableCache.Current;
            InfoAreaId = cache.TableIdToInfoAreaId(TableId);
            RelatedInfoAreaId = cache.TableIdToInfoAreaId(RelatedTableId);

            Name = string.Concat(InfoAreaId, "_", RelatedInfoAreaId, "_", LinkId);
        }
        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="Link"/> class.
        /// </summary>
        public Link() {
            TextGroupId = -1;
            TextId = -1;
        }
        #region xml
        /// <summary>
        /// Gets the XML element name.
        /// </summary>
        protected override string XmlElementName
        {
            get { return "Link"; }
        }

        /// <summary>
        /// Reads the XML element.
        /// </summary>
        /// <param name="reader">The reader.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case ("TableId"):
                    if (reader.IsEmptyElement)
                    {
                        TableId = 0;
                        reader.Read();
                    }
                    else
                    {
                        TableId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("RelatedTableId"):
                    if (reader.IsEmptyElement)
                    {
                        RelatedTableId = 0;
                        reader.Read();
                    }
                    else
                    {
                        RelatedTableId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("LinkId"):
                    if (reader.IsEmptyElement)
                    {
                        LinkId = 0;
                        reader.Read();
                    }
                    else
                    {
                        LinkId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("TextGroupId"):
                    if (reader.IsEmptyElement)
                    {
                        TextGroupId = 0;
                        reader.Read();
                    }
                    else
                    {
                        TextGroupId = reader.ReadElementContentAsInt();
                    }
                    break;
                case ("TextId"):
                    if (reader.IsEmptyElement)
                    {
                        TextId = 0;
                        reader.Read();
                    }
                    else
                    {
                        TextId = reader.ReadElementContentAsInt();
                    }
                    break;
                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        /// <summary>
        /// Writes the XML elements.
        /// </summary>
        /// <param name="writer">The writer.</param>
        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("TableId");
            writer.WriteValue(TableId);
            writer.WriteEndElement();
            writer.WriteStartElement("RelatedTableId");
            writer.WriteValue(RelatedTableId);
            writer.WriteEndElement();
            writer.WriteStartElement("LinkId");
            writer.WriteValue(LinkId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();
            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();
        }
        #endregion
        #region clone
        /// <summary>
        /// Creates the clone.
        /// </summary>
        /// <returns>System.Object.</returns>
        protected override object CreateClone()
        {
            return new Link(this);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Link"/> class.
        /// </summary>
        /// <param name="obj">The object.</param>
        protected Link(Link obj)
            : base(obj)
        {
            if (obj == null)
                throw (new ArgumentNullException("obj"));
            TableId = obj.TableId;
            RelatedTableId = obj.RelatedTableId;
            LinkId = obj.LinkId;
            TextGroupId = obj.TextGroupId;
            TextId = obj.TextId;
        }
        #endregion
    }
}
