using System;
using System.Xml;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("AnalysisCategoryValue")]
    internal class AnalysisCategoryValue : EntityBase
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnalysisCategoryValue()
        {
                        TextGroupId = -1;
            TextId = -1;

        }

                /// <summary>
                ///Tables:
                ///    AnalysisCategory.AnalysisCategoryId =&gt; AnalysisCategoryValue.AnalysisCategoryId
                /// </summary>
                    public int AnalysisCategoryId { get; set; }

                /// <summary>
                /// Primary Key
                /// </summary>
                    public int AnalysisCategoryValueId { get; set; }

                /// <summary>
                /// The text group for the value entries
                /// </summary>
                    public int TextGroupId { get; set; }

                /// <summary>
                /// The text id for the value entries
                /// </summary>
                    public int TextId { get; set; }

                /// <summary>
                /// The value of the parent Analysis category for which the sub categories record should be considered for consideration
                /// </summary>
                    public String Value { get; set; }

                /// <summary>
                /// Name of the sub AnalysisCategory
                /// </summary>
                    public String SubAnalysisCategoryName { get; set; }

                /// <summary>
                /// Criteria which must be met, to be assigned to this AnalysisCategory
                ///Type: AnalysisCategoryCriteria[0..*]
                ///Parent container: AnalysisCategoryCriteriaCollection
                /// </summary>
                    public IEntityCollection<AnalysisCategoryCriteria> Criteria { get; set; }
                            protected override String XmlElementName { get { return "AnalysisCategoryValue"; } }

        protected override void ReadXmlElement(XmlReader reader)
        {
                switch (reader.Name)
                {
                                        case "AnalysisCategoryId":
                            if (reader.IsEmptyElement)
                            {
                                AnalysisCategoryId = 0;
                                reader.Read();
                                return;
                            }
                            AnalysisCategoryId = reader.ReadElementContentAsInt();
                            return;
                                        case "AnalysisCategoryValueId":
                            if (reader.IsEmptyElement)
                            {
                                AnalysisCategoryValueId = 0;
                                reader.Read();
                                return;
                            }
                            AnalysisCategoryValueId = reader.ReadElementContentAsInt();
                            return;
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
                                        case "Value":
                            if (reader.IsEmptyElement)
                            {
                                Value = string.Empty;
                                reader.Read();
                                return;
                            }
                            Value = reader.ReadElementContentAsString();
                            return;
                                        case "SubAnalysisCategoryName":
                            if (reader.IsEmptyElement)
                            {
                                SubAnalysisCategoryName = string.Empty;
                                reader.Read();
                                return;
                            }
                            SubAnalysisCategoryName = reader.ReadElementContentAsString();
                            return;
                                            case "AnalysisCategoryCriteriaCollection": 
                            if (Criteria == null)
                            {
                                Criteria = EntityCollection.Create<AnalysisCategoryCriteria>();
                            }

                        EntityXmlTools.Read(reader, Criteria, null);
                        return;
                }
                base.ReadXmlElement(reader);
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
                            writer.WriteStartElement("AnalysisCategoryId");
                writer.WriteValue(AnalysisCategoryId);
                writer.WriteEndElement();

                        writer.WriteStartElement("AnalysisCategoryValueId");
                writer.WriteValue(AnalysisCategoryValueId);
                writer.WriteEndElement();

                        writer.WriteStartElement("TextGroupId");
                writer.WriteValue(TextGroupId);
                writer.WriteEndElement();

            writer.WriteStartElement("TextId");
                writer.WriteValue(TextId);
                writer.WriteEndElement();

                                                if (this.Value != null)
                        {
                writer.WriteStartElement("Value");
                writer.WriteValue(Value);
                writer.WriteEndElement();
                        }
                    if (this.SubAnalysisCategoryName != null)
                        {
                writer.WriteStartElement("SubAnalysisCategoryName");
                writer.WriteValue(SubAnalysisCategoryName);
                writer.WriteEndElement();
                        }
                    EntityXmlTools.Write(writer, Criteria);
                    }

        protected override object CreateClone()
        {
            return new AnalysisCategoryValue(this);
        }

        protected AnalysisCategoryValue(AnalysisCategoryValue obj): base(obj) {
            if (obj == null) throw new ArgumentNullException("obj");

            AnalysisCategoryId = obj.AnalysisCategoryId;
                        AnalysisCategoryValueId = obj.AnalysisCategoryValueId;
                        TextGroupId = obj.TextGroupId;
                        TextId = obj.TextId;
                        Value = obj.Value;
                        SubAnalysisCategoryName = obj.SubAnalysisCategoryName;
            if (obj.Criteria != null)
                    {
                        Criteria = (IEntityCollection<AnalysisCategoryCriteria>)obj.Criteria.Clone();
                    }
        }
    }
}
