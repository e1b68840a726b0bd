using System;
using System.Xml;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("AnalysisCategory")]
    internal class AnalysisCategory : EntityBase
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnalysisCategory()
        {
                        TextGroupId = -1;
                        TextId = -1;
            OtherTextGroupId = -1;
            OtherTextId = -1;
            TableId = -1;
            FieldId = -1;

        }

                /// <summary>
                /// The TextGroupId for the text that is shown in user interface
                /// </summary>
                    public int TextGroupId { get; set; }

                /// <summary>
                /// The TextId for the text that is shown in user interface
                /// </summary>
                    public int TextId { get; set; }

                /// <summary>
                /// Defines, in which mode the utility works of selecting the other AnalysisCategory
                ///Enumeration: AnalysisCategoryOtherMode
                ///this value is required
                /// </summary>
                    public int OtherMode { get; set; }

                /// <summary>
                /// The TextGroupId for the text that is shown in user interface in case of AnalysisCategoryOtherMode::other tells if
                /// the other AnalysisCategory should be used
                /// </summary>
                    public int OtherTextGroupId { get; set; }

                /// <summary>
                /// The TextId for the text that is shown in user interface in case of AnalysisCategoryOtherMode::other tells if
                /// the other AnalysisCategory should be used
                /// </summary>
                    public int OtherTextId { get; set; }

                /// <summary>
                /// The table which contains the field which determines if the other AnalysisCategory should be used.
                /// </summary>
                    public int TableId { get; set; }

                /// <summary>
                /// The field which determines if the other AnalysisCategory should be used.
                /// </summary>
                    public int FieldId { get; set; }

                /// <summary>
                /// Possible configurations for the records assigned to the parent record based on the filter criteria
                ///Type: AnalysisCategoryValue[0..*]
                ///Parent container: AnalysisCategoryCollection
                /// </summary>
                    public IEntityCollection<AnalysisCategoryValue> Values { get; set; }
                            protected override String XmlElementName { get { return "AnalysisCategory"; } }

        protected override void ReadXmlElement(XmlReader reader)
        {
                switch (reader.Name)
                {
                                        case "TextGroupId":
                            if (reader.IsEmptyElement)
                            {
                                TextGroupId = 0;
                                reader.Read();
                                return;
                            }
                            TextGroupId = reader.ReadElementContentAsInt();
                            return;
                                        case "TextId":
                            if (reader.IsEmptyElement)
                            {
                                TextId = 0;
                                reader.Read();
                                return;
                            }
                            TextId = reader.ReadElementContentAsInt();
                            return;
                                        case "OtherMode":
                            if (reader.IsEmptyElement)
                            {
                                OtherMode = 0;
                                reader.Read();
                                return;
                            }
                            OtherMode = reader.ReadElementContentAsInt();
                            return;
                                        case "OtherTextGroupId":
                            if (reader.IsEmptyElement)
                            {
                                OtherTextGroupId = 0;
                                reader.Read();
                                return;
                            }
                            OtherTextGroupId = reader.ReadElementContentAsInt();
                            return;
                                        case "OtherTextId":
                            if (reader.IsEmptyElement)
                            {
                                OtherTextId = 0;
                                reader.Read();
                                return;
                            }
                            OtherTextId = reader.ReadElementContentAsInt();
                            return;
                                        case "TableId":
                            if (reader.IsEmptyElement)
                            {
                                TableId = 0;
                                reader.Read();
                                return;
                            }
                            TableId = reader.ReadElementContentAsInt();
                            return;
                                        case "FieldId":
                            if (reader.IsEmptyElement)
                            {
                                FieldId = 0;
                                reader.Read();
                                return;
                            }
                            FieldId = reader.ReadElementContentAsInt();
                            return;
                                            case "AnalysisCategoryValueCollection": 
                            if (Values == null)
                            {
                                Values = EntityCollection.Create<AnalysisCategoryValue>();
                            }

                        EntityXmlTools.Read(reader, Values, null);
                        return;
                }
                base.ReadXmlElement(reader);
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
                            writer.WriteStartElement("TextGroupId");
                writer.WriteValue(TextGroupId);
                writer.WriteEndElement();

            writer.WriteStartElement("TextId");
                writer.WriteValue(TextId);
                writer.WriteEndElement();

                        writer.WriteStartElement("OtherMode");
                writer.WriteValue(OtherMode);
                writer.WriteEndElement();

            writer.WriteStartElement("OtherTextGroupId");
                writer.WriteValue(OtherTextGroupId);
                writer.WriteEndElement();

            writer.WriteStartElement("OtherTextId");
                writer.WriteValue(OtherTextId);
                writer.WriteEndElement();

            writer.WriteStartElement("TableId");
                writer.WriteValue(TableId);
                writer.WriteEndElement();

            writer.WriteStartElement("FieldId");
                writer.WriteValue(FieldId);
                writer.WriteEndElement();

            EntityXmlTools.Write(writer, Values);
                    }

        protected override object CreateClone()
        {
            return new AnalysisCategory(this);
        }

        protected AnalysisCategory(AnalysisCategory obj): base(obj) {
            if (obj == null) throw new ArgumentNullException("obj");

            TextGroupId = obj.TextGroupId;
                        TextId = obj.TextId;
                        OtherMode = obj.OtherMode;
                        OtherTextGroupId = obj.OtherTextGroupId;
                        OtherTextId = obj.OtherTextId;
                        TableId = obj.TableId;
                        FieldId = obj.FieldId;
            if (obj.Values != null)
                    {
                        Values = (IEntityCollection<AnalysisCategoryValue>)obj.Values.Clone();
                    }
        }
    }
}
