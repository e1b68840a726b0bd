using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FormItem")]
	class FormItem : EntityBase, IHasProcessId
	{
		#region Constins

		public const int ItemKindForm = 255;

		#endregion
		#region Construction

		public FormItem()
		{
			ProcessId = -1;
		}

		#endregion
		#region Properties

		public int FormId { get; set; }
		public int ItemId { get; set; }
		public int Kind { get; set; }
		public string ItemClass { get; set; }
		public string Options { get; set; }
		public string Binding { get; set; }
		public int ProcessId { get; set; }
		public IEntityCollection<FormAttribute> Attributes { get; set; }
		public IEntityCollection<FormEvent> Events { get; set; }

		#endregion
		#region Xml

		protected override string XmlElementName
		{
			get { return "FormItem"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FormId":
					if (reader.IsEmptyElement)
					{
						FormId = 0;
						reader.Read();
					}
					else
					{
						FormId = reader.ReadElementContentAsInt();
					}

					break;

				case "ItemId":
					if (reader.IsEmptyElement)
					{
						ItemId = 0;
						reader.Read();
					}
					else
					{
						ItemId = reader.ReadElementContentAsInt();
					}

					break;

				case "Kind":
					if (reader.IsEmptyElement)
					{
						Kind = 0;
						reader.Read();
					}
					else
					{
						Kind = reader.ReadElementContentAsInt();
					}

					break;

				case "ItemClass":
					if (reader.IsEmptyElement)
					{
						ItemClass = string.Empty;
						reader.Read();
					}
					else
					{
						ItemClass = reader.ReadElementContentAsString();
					}

					break;

				case "Options":
					if (reader.IsEmptyElement)
					{
						Options = string.Empty;
						reader.Read();
					}
					else
					{
						Options = reader.ReadElementContentAsString();
					}

					break;

				case "Binding":
					if (reader.IsEmptyElement)
					{
						Binding = string.Empty;
						reader.Read();
					}
					else
					{
						Binding = reader.ReadElementContentAsString();
					}

					break;

				case "ProcessId":
					if (reader.IsEmptyElement)
					{
						ProcessId = 0;
						reader.Read();
					}
					else
					{
						ProcessId = reader.ReadElementContentAsInt();
					}

					break;

				case "FormAttributeCollection":
					if (Attributes == null)
					{
						Attributes = EntityCollection.Create<FormAttribute>();
					}

					EntityXmlTools.Read(reader, Attributes);
					break;

				case "FormEventCollection":
					if (Events == null)
					{
						Events = EntityCollection.Create<FormEvent>();
					}

					EntityXmlTools.Read(reader, Events);
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("FormId");
			writer.WriteValue(FormId);
			writer.WriteEndElement();

			writer.WriteStartElement("ItemId");
			writer.WriteValue(ItemId);
			writer.WriteEndElement();

			writer.WriteStartElement("Kind");
			writer.WriteValue(Kind);
			writer.WriteEndElement();

			if (ItemClass != null)
			{
				writer.WriteStartElement("ItemClass");
				writer.WriteValue(ItemClass);
				writer.WriteEndElement();
			}

			if (Options != null)
			{
				writer.WriteStartElement("Options");
				writer.WriteValue(Options);
				writer.WriteEndElement();
			}

			if (Binding != null)
			{
				writer.WriteStartElement("Binding");
				writer.WriteValue(Binding);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();

			EntityXmlTools.Write(writer, Attributes);
			EntityXmlTools.Write(writer, Events);
		}

		protected override object CreateClone()
		{
			return new FormItem(this);
		}

		#endregion
		#region Clone

		protected FormItem(FormItem obj)
			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			FormId = obj.FormId;
			ItemId = obj.ItemId;
			Kind = obj.Kind;
			ItemClass = obj.ItemClass;
			Options = obj.Options;
			Binding = obj.Binding;
			ProcessId = obj.ProcessId;

			if (obj.Attributes != null)
			{
				Attributes = (IEntityCollection<FormAttribute>)obj.Attributes.Clone();
			}

			if (obj.Events != null)
			{
				Events = (IEntityCollection<FormEvent>)obj.Events.Clone();
			}
		}

		#endregion
	}
}
