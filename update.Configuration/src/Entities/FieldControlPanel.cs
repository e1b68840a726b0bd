using System;
using System.Xml;
using update.Configuration.Schema;

namespace update.Configuration.Entities
{
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlPanel")]
	class FieldControlPanel : EntityBase, IHasProcessId
	{
		public FieldControlPanel()
		{
			TextGroupId = -1;
			TextId = -1;
			ProcessId = -1;
                        
			Attributes = EntityCollection.Create<FieldControlPanelAttribute>();     
		}

		public int FieldControlId { get; set; }

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		public string Type_ { get; set; }

		public int ProcessId { get; set; }

		public int AddToPanel { get; set; }

		public int ParentId { get; set; }

		public int Order { get; set; }

		public int ExtendAction { get; set; }

		public int DisplayAs { get; set; }

		public IEntityCollection<FieldControlPanelAttribute> Attributes { get; set; }

		protected override string XmlElementName { get { return "FieldControlPanel"; } }

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FieldControlId":

					if (reader.IsEmptyElement)
					{
						FieldControlId = 0;
						reader.Read();
						break;
					}

					FieldControlId = reader.ReadElementContentAsInt();
					break;

				case "TextGroupId":

					if (reader.IsEmptyElement)
					{
						TextGroupId = 0;
						reader.Read();
						break;
					}

					TextGroupId = reader.ReadElementContentAsInt();
					break;

				case "TextId":

					if (reader.IsEmptyElement)
					{
						TextId = 0;
						reader.Read();
						break;
					}

					TextId = reader.ReadElementContentAsInt();
					break;

				case "Type_":

					if (reader.IsEmptyElement)
					{
						Type_ = String.Empty;
						reader.Read();
						break;
					}

					Type_ = reader.ReadElementContentAsString();
					break;

				case "ProcessId":

					if (reader.IsEmptyElement)
					{
						ProcessId = 0;
						reader.Read();
						break;
					}

					ProcessId = reader.ReadElementContentAsInt();
					break;

				case "AddToPanel":

					if (reader.IsEmptyElement)
					{
						AddToPanel = 0;
						reader.Read();
						break;
					}

					AddToPanel = reader.ReadElementContentAsInt();
					break;

				case "ParentId":

					if (reader.IsEmptyElement)
					{
						ParentId = 0;
						reader.Read();
						break;
					}

					ParentId = reader.ReadElementContentAsInt();
					break;

				case "Order":

					if (reader.IsEmptyElement)
					{
						Order = 0;
						reader.Read();
						break;
					}

					Order = reader.ReadElementContentAsInt();
					break;

				case "ExtendAction":

					if (reader.IsEmptyElement)
					{
						ExtendAction = 0;
						reader.Read();
						break;
					}

					ExtendAction = reader.ReadElementContentAsInt();
					break;

				case "DisplayAs":

					if (reader.IsEmptyElement)
					{
						DisplayAs = 0;
						reader.Read();
						break;
					}

					DisplayAs = reader.ReadElementContentAsInt();
					break;

				case "FieldControlPanelAttributeCollection":

					if (Attributes == null)
						Attributes = EntityCollection.Create<FieldControlPanelAttribute>();
					EntityXmlTools.Read(reader, Attributes);
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("FieldControlId");
			writer.WriteValue(FieldControlId);
			writer.WriteEndElement();

			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(TextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("TextId");
			writer.WriteValue(TextId);
			writer.WriteEndElement();

			if (Type_ != null)
			{
				writer.WriteStartElement("Type_");
				writer.WriteValue(Type_);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();

			writer.WriteStartElement("AddToPanel");
			writer.WriteValue(AddToPanel);
			writer.WriteEndElement();

			writer.WriteStartElement("ParentId");
			writer.WriteValue(ParentId);
			writer.WriteEndElement();

			writer.WriteStartElement("Order");
			writer.WriteValue(Order);
			writer.WriteEndElement();

			writer.WriteStartElement("ExtendAction");
			writer.WriteValue(ExtendAction);
			writer.WriteEndElement();

			writer.WriteStartElement("DisplayAs");
			writer.WriteValue(DisplayAs);
			writer.WriteEndElement();

			EntityXmlTools.Write(writer, Attributes);
		}

		protected override object CreateClone()
		{
			return new FieldControlPanel(this);
		}

		protected FieldControlPanel(FieldControlPanel obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			FieldControlId = obj.FieldControlId;
			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;
			Type_ = obj.Type_;
			ProcessId = obj.ProcessId;
			AddToPanel = obj.AddToPanel;
			ParentId = obj.ParentId;
			Order = obj.Order;
			ExtendAction = obj.ExtendAction;
			DisplayAs = obj.DisplayAs;

			if (obj.Attributes != null)
				Attributes = (IEntityCollection<FieldControlPanelAttribute>)obj.Attributes.Clone();
		}
	}
}
