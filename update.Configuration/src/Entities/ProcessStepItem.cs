using System;
using System.Xml;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Data.SqlTypes;
using update.Lib;
using update.Configuration;

namespace update.Configuration.Entities
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [ExcludeFromCodeCoverage]
    [ConfigurationEntity("ProcessStepItem")]
    internal class ProcessStepItem : EntityBase
    {
        public ProcessStepItem()
        {
            Nr = -1;
            TextGroupId = -1;
            TextId = -1;
            ParentNr = -1;
            HelpTextGroupId = -1;
            HelpTextId = -1;
        }

        public Int32 StepId { get; set; }

        public String ItemType { get; set; }

        public Int32 Nr { get; set; }

        public String Description { get; set; }

        public Int32 Flags { get; set; }

        public Int32 ActionId { get; set; }

        public Int32 TextGroupId { get; set; }

        public Int32 TextId { get; set; }

        public String View { get; set; }

        public String DataProvider { get; set; }

        public String ExpressionType { get; set; }

        public String Expression { get; set; }

        public Int32 ParentNr { get; set; }

        public Int32 HelpTextGroupId { get; set; }

        public Int32 HelpTextId { get; set; }

        public String StepName { get; set; }

        protected override string XmlElementName
        {
            get { return "ProcessStepItem"; }
        }

        protected override void ReadXmlElement(XmlReader reader)
        {
            switch (reader.Name)
            {
                case "StepId":
                    if (reader.IsEmptyElement) { StepId = 0; reader.Read(); } else { StepId = reader.ReadElementContentAsInt(); }
                    break;

                case "ItemType":
                    if (reader.IsEmptyElement) { ItemType = String.Empty; reader.Read(); } else { ItemType = reader.ReadElementContentAsString(); }
                    break;

                case "Nr":
                    if (reader.IsEmptyElement) { Nr = 0; reader.Read(); } else { Nr = reader.ReadElementContentAsInt(); }
                    break;

                case "Description":
                    if (reader.IsEmptyElement) { Description = String.Empty; reader.Read(); } else { Description = reader.ReadElementContentAsString(); }
                    break;

                case "Flags":
                    if (reader.IsEmptyElement) { Flags = 0; reader.Read(); } else { Flags = reader.ReadElementContentAsInt(); }
                    break;

                case "ActionId":
                    if (reader.IsEmptyElement) { ActionId = 0; reader.Read(); } else { ActionId = reader.ReadElementContentAsInt(); }
                    break;

                case "TextGroupId":
                    if (reader.IsEmptyElement) { TextGroupId = 0; reader.Read(); } else { TextGroupId = reader.ReadElementContentAsInt(); }
                    break;

                case "TextId":
                    if (reader.IsEmptyElement) { TextId = 0; reader.Read(); } else { TextId = reader.ReadElementContentAsInt(); }
                    break;

                case "View":
                    if (reader.IsEmptyElement) { View = String.Empty; reader.Read(); } else { View = reader.ReadElementContentAsString(); }
                    break;

                case "DataProvider":
                    if (reader.IsEmptyElement) { DataProvider = String.Empty; reader.Read(); } else { DataProvider = reader.ReadElementContentAsString(); }
                    break;

                case "ExpressionType":
                    if (reader.IsEmptyElement) { ExpressionType = String.Empty; reader.Read(); } else { ExpressionType = reader.ReadElementContentAsString(); }
                    break;

                case "Expression":
                    if (reader.IsEmptyElement) { Expression = String.Empty; reader.Read(); } else { Expression = reader.ReadElementContentAsString(); }
                    break;

                case "ParentNr":
                    if (reader.IsEmptyElement) { ParentNr = 0; reader.Read(); } else { ParentNr = reader.ReadElementContentAsInt(); }
                    break;

                case "HelpTextGroupId":
                    if (reader.IsEmptyElement) { HelpTextGroupId = 0; reader.Read(); } else { HelpTextGroupId = reader.ReadElementContentAsInt(); }
                    break;

                case "HelpTextId":
                    if (reader.IsEmptyElement) { HelpTextId = 0; reader.Read(); } else { HelpTextId = reader.ReadElementContentAsInt(); }
                    break;

                case "StepName":
                    if (reader.IsEmptyElement) { StepName = String.Empty; reader.Read(); } else { StepName = reader.ReadElementContentAsString(); }
                    break;

                default:
                    base.ReadXmlElement(reader);
                    break;
            }
        }

        protected override void WriteXmlElements(XmlWriter writer)
        {
            base.WriteXmlElements(writer);

            writer.WriteStartElement("StepId");
            writer.WriteValue(StepId);
            writer.WriteEndElement();

            if (ItemType != null)
            {
                writer.WriteStartElement("ItemType");
                writer.WriteValue(ItemType);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Nr");
            writer.WriteValue(Nr);
            writer.WriteEndElement();

            if (Description != null)
            {
                writer.WriteStartElement("Description");
                writer.WriteValue(Description);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("Flags");
            writer.WriteValue(Flags);
            writer.WriteEndElement();

            writer.WriteStartElement("ActionId");
            writer.WriteValue(ActionId);
            writer.WriteEndElement();

            writer.WriteStartElement("TextGroupId");
            writer.WriteValue(TextGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("TextId");
            writer.WriteValue(TextId);
            writer.WriteEndElement();

            if (View != null)
            {
                writer.WriteStartElement("View");
                writer.WriteValue(View);
                writer.WriteEndElement();
            }

            if (DataProvider != null)
            {
                writer.WriteStartElement("DataProvider");
                writer.WriteValue(DataProvider);
                writer.WriteEndElement();
            }

            if (ExpressionType != null)
            {
                writer.WriteStartElement("ExpressionType");
                writer.WriteValue(ExpressionType);
                writer.WriteEndElement();
            }

            if (Expression != null)
            {
                writer.WriteStartElement("Expression");
                writer.WriteValue(Expression);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("ParentNr");
            writer.WriteValue(ParentNr);
            writer.WriteEndElement();

            writer.WriteStartElement("HelpTextGroupId");
            writer.WriteValue(HelpTextGroupId);
            writer.WriteEndElement();

            writer.WriteStartElement("HelpTextId");
            writer.WriteValue(HelpTextId);
            writer.WriteEndElement();

            if (StepName != null)
            {
                writer.WriteStartElement("StepName");
                writer.WriteValue(StepName);
                writer.WriteEndElement();
            }
        }

        protected override Object CreateClone() { return new ProcessStepItem(this); }

        protected ProcessStepItem(ProcessStepItem obj)
            : base(obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            this.StepId = obj.StepId;
            this.ItemType = obj.ItemType;
            this.Nr = obj.Nr;
            this.Description = obj.Description;
            this.Flags = obj.Flags;
            this.ActionId = obj.ActionId;
            this.TextGroupId = obj.TextGroupId;
            this.TextId = obj.TextId;
            this.View = obj.View;
            this.DataProvider = obj.DataProvider;
            this.ExpressionType = obj.ExpressionType;
            this.Expression = obj.Expression;
            this.ParentNr = obj.ParentNr;
            this.HelpTextGroupId = obj.HelpTextGroupId;
            this.HelpTextId = obj.HelpTextId;
            this.StepName = obj.StepName;
        }

    }

}
