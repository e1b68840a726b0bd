using System;
using System.Xml;
using update.Configuration.Schema;

namespace update.Configuration.Entities
{
	[System.CodeDom.Compiler.GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[ConfigurationEntity("ProcessStep")]
	class ProcessStep : EntityBase, IHasProcessId
	{
		public const string ItemTypeDataProvider = "data-provider";
		public const string ItemTypeDispatcher   = "dispatcher";
		public const string ItemTypeValidator    = "validator";

		public static string ItemTypeToActionOwnerType(string itemType)
		{
			if (itemType != null)
				return "process-step-" + itemType;
			return null;
		}

		public ProcessStep()
		{
			HelpTextGroupId = -1;
			HelpTextId = -1;
			ProcessId = -1;
		}

		public string Description { get; set; }

		public int ActionId { get; set; }
		 
		public int HelpTextGroupId { get; set; }

		public int HelpTextId { get; set; }

		public int ProcessId { get; set; }

		public IEntityCollection<ProcessStepItem> Items { get; set; }

		protected override string XmlElementName { get { return "ProcessStep"; } }

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "Description":

					if (reader.IsEmptyElement)
					{
						Description = String.Empty;
						reader.Read();
						break;
					}

					Description = reader.ReadElementContentAsString();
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

				case "HelpTextGroupId":

					if (reader.IsEmptyElement)
					{
						HelpTextGroupId = 0;
						reader.Read();
						break;
					}

					HelpTextGroupId = reader.ReadElementContentAsInt();
					break;

				case "HelpTextId":

					if (reader.IsEmptyElement)
					{
						HelpTextId = 0;
						reader.Read();
						break;
					}

					HelpTextId = reader.ReadElementContentAsInt();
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

				case "ProcessStepItemCollection":

					if (Items == null)
						Items = EntityCollection.Create<ProcessStepItem>();
					EntityXmlTools.Read(reader, Items);
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ActionId");
			writer.WriteValue(ActionId);
			writer.WriteEndElement();

			writer.WriteStartElement("HelpTextGroupId");
			writer.WriteValue(HelpTextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("HelpTextId");
			writer.WriteValue(HelpTextId);
			writer.WriteEndElement();

			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();

			EntityXmlTools.Write(writer, Items);
		}

		protected override object CreateClone()
		{
			return new ProcessStep(this);
		}

		protected ProcessStep(ProcessStep obj)
			: base(obj)
		{
			if (obj == null)
				throw new ArgumentNullException("obj");

			Description = obj.Description;
			ActionId = obj.ActionId;
			HelpTextGroupId = obj.HelpTextGroupId;
			HelpTextId = obj.HelpTextId;
			ProcessId = obj.ProcessId;

			if (obj.Items != null)
				Items = (IEntityCollection<ProcessStepItem>)obj.Items.Clone();
		}
	}
}
