using System;
using System.Xml;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("AnalysisCategoryCriteria")]
    internal class AnalysisCategoryCriteria : EntityBase
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AnalysisCategoryCriteria()
        {
                        ValueFromCatalogValueId = -1;

        }

                /// <summary>
                ///Tables:
                ///    AnalysisCategory.AnalysisCategoryId =&gt; AnalysisCategoryCriteria.AnalysisCategoryId
                /// </summary>
                    public int AnalysisCategoryId { get; set; }

                /// <summary>
                /// Primary Key
                /// </summary>
                    public int AnalysisCategoryValueId { get; set; }

                /// <summary>
                /// Primary Key
                /// </summary>
                    public int AnalysisCategoryCriteriaId { get; set; }

                /// <summary>
                /// Min value that needs to be present in the record (includes end)
                /// </summary>
                    public String ValueFrom { get; set; }

                /// <summary>
                /// Max value that needs to be present in the record (includes end)
                /// </summary>
                    public String ValueTo { get; set; }

                /// <summary>
                /// Type of the Criteria
                /// </summary>
                    public String CriteriaType { get; set; }

                /// <summary>
                /// Catalog configuration value that should be used for criteria comparison.
                /// </summary>
                    public int ValueFromCatalogValueId { get; set; }
                            protected override String XmlElementName { get { return "AnalysisCategoryCriteria"; } }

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
                                        case "AnalysisCategoryCriteriaId":
                            if (reader.IsEmptyElement)
                            {
                                AnalysisCategoryCriteriaId = 0;
                                reader.Read();
                                return;
                            }
                            AnalysisCategoryCriteriaId = reader.ReadElementContentAsInt();
                            return;
                                        case "ValueFrom":
                            if (reader.IsEmptyElement)
                            {
                                ValueFrom = string.Empty;
                                reader.Read();
                                return;
                            }
                            ValueFrom = reader.ReadElementContentAsString();
                            return;
                                        case "ValueTo":
                            if (reader.IsEmptyElement)
                            {
                                ValueTo = string.Empty;
                                reader.Read();
                                return;
                            }
                            ValueTo = reader.ReadElementContentAsString();
                            return;
                                        case "CriteriaType":
                            if (reader.IsEmptyElement)
                            {
                                CriteriaType = string.Empty;
                                reader.Read();
                                return;
                            }
                            CriteriaType = reader.ReadElementContentAsString();
                            return;
                                        case "ValueFromCatalogValueId":
                            if (reader.IsEmptyElement)
                            {
                                ValueFromCatalogValueId = 0;
                                reader.Read();
                                return;
                            }
                            ValueFromCatalogValueId = reader.ReadElementContentAsInt();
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

                        writer.WriteStartElement("AnalysisCategoryCriteriaId");
                writer.WriteValue(AnalysisCategoryCriteriaId);
                writer.WriteEndElement();

                                                if (this.ValueFrom != null)
                        {
                writer.WriteStartElement("ValueFrom");
                writer.WriteValue(ValueFrom);
                writer.WriteEndElement();
                        }
                    if (this.ValueTo != null)
                        {
                writer.WriteStartElement("ValueTo");
                writer.WriteValue(ValueTo);
                writer.WriteEndElement();
                        }
                    if (this.CriteriaType != null)
                        {
                writer.WriteStartElement("CriteriaType");
                writer.WriteValue(CriteriaType);
                writer.WriteEndElement();
                        }
                        writer.WriteStartElement("ValueFromCatalogValueId");
                writer.WriteValue(ValueFromCatalogValueId);
                writer.WriteEndElement();
                    }

        protected override object CreateClone()
        {
            return new AnalysisCategoryCriteria(this);
        }

        protected AnalysisCategoryCriteria(AnalysisCategoryCriteria obj): base(obj) {
            if (obj == null) throw new ArgumentNullException("obj");

            AnalysisCategoryId = obj.AnalysisCategoryId;
                        AnalysisCategoryValueId = obj.AnalysisCategoryValueId;
                        AnalysisCategoryCriteriaId = obj.AnalysisCategoryCriteriaId;
                        ValueFrom = obj.ValueFrom;
                        ValueTo = obj.ValueTo;
                        CriteriaType = obj.CriteriaType;
                        ValueFromCatalogValueId = obj.ValueFromCatalogValueId;
            
        }
    }
}
