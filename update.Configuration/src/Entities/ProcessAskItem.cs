using System;
using System.Xml;
using update.Configuration.Schema;

namespace update.Configuration.Entities
{
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("ProcessAskItem")]
	class ProcessAskItem : EntityBase, IHasProcessId
	{
		public ProcessAskItem()
		{
			TextGroupId = -1;
			TextId = -1;
			ProcessId = -1;
		}

		public int ProcessAskId { get; set; }

		public int ProcessAskItemId { get; set; }

		public int ItemType { get; set; }

		public int MaxRows { get; set; }

		public int EventNo { get; set; }

		public string Parameters { get; set; }

		public int TextGroupId { get; set; }

		public int TextId { get; set; }

		public string TableCaptionName { get; set; }

		public int ProcessId { get; set; }

		public int ActionId { get; set; }

		protected override string XmlElementName { get { return "ProcessAskItem"; } }

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "ProcessAskId":

					if (reader.IsEmptyElement)
					{
						ProcessAskId = 0;
						reader.Read();
						break;
					}

					ProcessAskId = reader.ReadElementContentAsInt();
					break;

				case "ProcessAskItemId":

					if (reader.IsEmptyElement)
					{
						ProcessAskItemId = 0;
						reader.Read();
						break;
					}

					ProcessAskItemId = reader.ReadElementContentAsInt();
					break;

				case "ItemType":

					if (reader.IsEmptyElement)
					{
						ItemType = 0;
						reader.Read();
						break;
					}

					ItemType = reader.ReadElementContentAsInt();
					break;

				case "MaxRows":

					if (reader.IsEmptyElement)
					{
						MaxRows = 0;
						reader.Read();
						break;
					}

					MaxRows = reader.ReadElementContentAsInt();
					break;

				case "EventNo":

					if (reader.IsEmptyElement)
					{
						EventNo = 0;
						reader.Read();
						break;
					}

					EventNo = reader.ReadElementContentAsInt();
					break;

				case "Parameters":

					if (reader.IsEmptyElement)
					{
						Parameters = String.Empty;
						reader.Read();
						break;
					}

					Parameters = reader.ReadElementContentAsString();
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

				case "TableCaptionName":

					if (reader.IsEmptyElement)
					{
						TableCaptionName = String.Empty;
						reader.Read();
						break;
					}

					TableCaptionName = reader.ReadElementContentAsString();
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

				case "ActionId":

					if (reader.IsEmptyElement)
					{
						ActionId = 0;
						reader.Read();
						break;
					}

					ActionId = reader.ReadElementContentAsInt();
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("ProcessAskId");
			writer.WriteValue(ProcessAskId);
			writer.WriteEndElement();

			writer.WriteStartElement("ProcessAskItemId");
			writer.WriteValue(ProcessAskItemId);
			writer.WriteEndElement();

			writer.WriteStartElement("ItemType");
			writer.WriteValue(ItemType);
			writer.WriteEndElement();

			writer.WriteStartElement("MaxRows");
			writer.WriteValue(MaxRows);
			writer.WriteEndElement();

			writer.WriteStartElement("EventNo");
			writer.WriteValue(EventNo);
			writer.WriteEndElement();

			if (Parameters != null)
			{
				writer.WriteStartElement("Parameters");
				writer.WriteValue(Parameters);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(TextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("TextId");
			writer.WriteValue(TextId);
			writer.WriteEndElement();

			if (TableCaptionName != null)
			{
				writer.WriteStartElement("TableCaptionName");
				writer.WriteValue(TableCaptionName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();

			writer.WriteStartElement("ActionId");
			writer.WriteValue(ActionId);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new ProcessAskItem(this);
		}

		protected ProcessAskItem(ProcessAskItem obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			ProcessAskId = obj.ProcessAskId;
			ProcessAskItemId = obj.ProcessAskItemId;
			ItemType = obj.ItemType;
			MaxRows = obj.MaxRows;
			EventNo = obj.EventNo;
			Parameters = obj.Parameters;
			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;
			TableCaptionName = obj.TableCaptionName;
			ProcessId = obj.ProcessId;
			ActionId = obj.ActionId;
		}
	}
}
