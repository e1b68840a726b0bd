using System;
using System.Collections.Generic;
using System.Xml;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
    [System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [ConfigurationEntity("ConfigurationInfo")]
    internal class ConfigurationInfo : EntityBase
    {
        public IList<ConfigurationInfo> Children { get; set; }

        public ConfigurationInfo Parent { get; set; }

        public IDictionary<String, ConfigurationInfo> AlternativesByRoleName { get; set; }

        public override void OnPostRead()
        {
            base.OnPostRead();
            ConfigId = Id;
        }

        public IEnumerable<ConfigurationInfo> AllChildren()
        {
            if (Children == null)
                yield break;
            foreach (var child in Children)
            {
                var cc = child.AllChildren();
                foreach (var c in cc)
                    yield return c;

                yield return child;
            }
        }

        public override string ToString()
        {
            return Id.ToString();
        }

        [Volatile]
        public override int VerticalId { get { return base.VerticalId; } set { base.VerticalId = value; } }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConfigurationInfo()
        {
                        ParentId = -1;
            ProcessId = -1;
            OfflineConfigId = -1;

        }

                /// <summary>
                /// Specifies the parent configuration for this configuration. Is specified only, if the configuration is the parent
                /// of another configuration and another configuration has a mapping on configuration level.
                /// </summary>
                    public int ParentId { get; set; }

                    public String Description { get; set; }

                    public Boolean Pda { get; set; }

                    public Boolean Updateable { get; set; }

                    public String FileExportTarget { get; set; }

                /// <summary>
                /// Identifies an additional configuration that should be processed.
                /// </summary>
                    public String OfflineConfigName { get; set; }

                /// <summary>
                /// If a process profile has been applied on that configuration its id will be stored here
                /// </summary>
                    public int ProcessId { get; set; }

                /// <summary>
                /// If a offline configuration relationship to this configuration existed we will get the id here
                /// </summary>
                    public int OfflineConfigId { get; set; }

        protected override String XmlElementName { get { return "ConfigurationInfo"; } }

        protected override void ReadXmlElement(XmlReader reader)
        {
                switch (reader.Name)
                {
                                        case "ParentId":
                            if (reader.IsEmptyElement)
                            {
                                ParentId = 0;
                                reader.Read();
                                return;
                            }
                            ParentId = reader.ReadElementContentAsInt();
                            return;
                                        case "Description":
                            if (reader.IsEmptyElement)
                            {
                                Description = string.Empty;
                                reader.Read();
                                return;
                            }
                            Description = reader.ReadElementContentAsString();
                            return;
                                        case "Pda":
                            if (reader.IsEmptyElement)
                            {
                                Pda = false;
                                reader.Read();
                                return;
                            }
                            Pda = reader.ReadElementContentAsBoolean();
                            return;
                                        case "Updateable":
                            if (reader.IsEmptyElement)
                            {
                                Updateable = false;
                                reader.Read();
                                return;
                            }
                            Updateable = reader.ReadElementContentAsBoolean();
                            return;
                                        case "FileExportTarget":
                            if (reader.IsEmptyElement)
                            {
                                FileExportTarget = string.Empty;
                                reader.Read();
                                return;
                            }
                            FileExportTarget = reader.ReadElementContentAsString();
                            return;
                                        case "OfflineConfigName":
                            if (reader.IsEmptyElement)
                            {
                                OfflineConfigName = string.Empty;
                                reader.Read();
                                return;
                            }
                            OfflineConfigName = reader.ReadElementContentAsString();
                            return;
                                        case "ProcessId":
                            if (reader.IsEmptyElement)
                            {
                                ProcessId = 0;
                                reader.Read();
                                return;
                            }
                            ProcessId = reader.ReadElementContentAsInt();
                            return;
                                        case "OfflineConfigId":
                            if (reader.IsEmptyElement)
                            {
                                OfflineConfigId = 0;
                                reader.Read();
                                return;
                            }
                            OfflineConfigId = reader.ReadElementContentAsInt();
                            return;
                }
                base.ReadXmlElement(reader);
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);
                            writer.WriteStartElement("ParentId");
                writer.WriteValue(ParentId);
                writer.WriteEndElement();

                                                if (this.Description != null)
                        {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
                        }
                            writer.WriteStartElement("Pda");
                writer.WriteValue(Pda);
                writer.WriteEndElement();

            writer.WriteStartElement("Updateable");
                writer.WriteValue(Updateable);
                writer.WriteEndElement();

                                                if (this.FileExportTarget != null)
                        {
                writer.WriteStartElement("FileExportTarget");
                writer.WriteValue(FileExportTarget);
                writer.WriteEndElement();
                        }
                    if (this.OfflineConfigName != null)
                        {
                writer.WriteStartElement("OfflineConfigName");
                writer.WriteValue(OfflineConfigName);
                writer.WriteEndElement();
                        }
                        writer.WriteStartElement("ProcessId");
                writer.WriteValue(ProcessId);
                writer.WriteEndElement();

            writer.WriteStartElement("OfflineConfigId");
                writer.WriteValue(OfflineConfigId);
                writer.WriteEndElement();
                    }

        protected override object CreateClone()
        {
            return new ConfigurationInfo(this);
        }

        protected ConfigurationInfo(ConfigurationInfo obj): base(obj) {
            if (obj == null) throw new ArgumentNullException("obj");

            ParentId = obj.ParentId;
                        Description = obj.Description;
                        Pda = obj.Pda;
                        Updateable = obj.Updateable;
                        FileExportTarget = obj.FileExportTarget;
                        OfflineConfigName = obj.OfflineConfigName;
                        ProcessId = obj.ProcessId;
                        OfflineConfigId = obj.OfflineConfigId;
            
        }
    }
}
