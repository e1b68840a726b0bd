using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("Button")]
	class Button : EntityBase, IHasProcessId
	{
		#region Construction

		public Button()
		{
			TextGroupId = -1;
			TextId = -1;
			TableId = -1;
			ProcessId = -1;
			HelpTextGroupId = -1;
			HelpTextId = -1;
		}

		#endregion
		#region Properties

		public int TextGroupId { get; set; }
		public int TextId { get; set; }
		public string ImageName { get; set; }
		public int ActionId { get; set; }
		public int TableId { get; set; }
		public string MenuName { get; set; }
		public int Flags { get; set; }
		public string HotKey { get; set; }
		public string QueryStateMenuName { get; set; }
		public int ProcessId { get; set; }
		public string Description { get; set; }
		public int HelpTextGroupId { get; set; }
		public int HelpTextId { get; set; }

		#endregion
		#region Xml

		protected override string XmlElementName
		{
			get { return "Button"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "TextGroupId":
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

				case "TextId":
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

				case "ImageName":
					if (reader.IsEmptyElement)
					{
						ImageName = string.Empty;
						reader.Read();
					}
					else
					{
						ImageName = reader.ReadElementContentAsString();
					}

					break;

				case "ActionId":
					if (reader.IsEmptyElement)
					{
						ActionId = 0;
						reader.Read();
					}
					else
					{
						ActionId = reader.ReadElementContentAsInt();
					}

					break;

				case "TableId":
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

				case "MenuName":
					if (reader.IsEmptyElement)
					{
						MenuName = string.Empty;
						reader.Read();
					}
					else
					{
						MenuName = reader.ReadElementContentAsString();
					}

					break;

				case "Flags":
					if (reader.IsEmptyElement)
					{
						Flags = 0;
						reader.Read();
					}
					else
					{
						Flags = reader.ReadElementContentAsInt();
					}

					break;

				case "HotKey":
					if (reader.IsEmptyElement)
					{
						HotKey = string.Empty;
						reader.Read();
					}
					else
					{
						HotKey = reader.ReadElementContentAsString();
					}

					break;

				case "QueryStateMenuName":
					if (reader.IsEmptyElement)
					{
						QueryStateMenuName = string.Empty;
						reader.Read();
					}
					else
					{
						QueryStateMenuName = reader.ReadElementContentAsString();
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

				case "Description":
					if (reader.IsEmptyElement)
					{
						Description = string.Empty;
						reader.Read();
					}
					else
					{
						Description = reader.ReadElementContentAsString();
					}

					break;

				case "HelpTextGroupId":
					if (reader.IsEmptyElement)
					{
						HelpTextGroupId = 0;
						reader.Read();
					}
					else
					{
						HelpTextGroupId = reader.ReadElementContentAsInt();
					}

					break;

				case "HelpTextId":
					if (reader.IsEmptyElement)
					{
						HelpTextId = 0;
						reader.Read();
					}
					else
					{
						HelpTextId = reader.ReadElementContentAsInt();
					}

					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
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

			if (ImageName != null)
			{
				writer.WriteStartElement("ImageName");
				writer.WriteValue(ImageName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ActionId");
			writer.WriteValue(ActionId);
			writer.WriteEndElement();

			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();

			if (MenuName != null)
			{
				writer.WriteStartElement("MenuName");
				writer.WriteValue(MenuName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();

			if (HotKey != null)
			{
				writer.WriteStartElement("HotKey");
				writer.WriteValue(HotKey);
				writer.WriteEndElement();
			}

			if (QueryStateMenuName != null)
			{
				writer.WriteStartElement("QueryStateMenuName");
				writer.WriteValue(QueryStateMenuName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ProcessId");
			writer.WriteValue(ProcessId);
			writer.WriteEndElement();

			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("HelpTextGroupId");
			writer.WriteValue(HelpTextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("HelpTextId");
			writer.WriteValue(HelpTextId);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new Button(this);
		}

		#endregion
		#region Clone

		protected Button(Button obj)
			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			TextGroupId = obj.TextGroupId;
			TextId = obj.TextId;
			ImageName = obj.ImageName;
			ActionId = obj.ActionId;
			TableId = obj.TableId;
			MenuName = obj.MenuName;
			Flags = obj.Flags;
			HotKey = obj.HotKey;
			QueryStateMenuName = obj.QueryStateMenuName;
			ProcessId = obj.ProcessId;
			Description = obj.Description;
			HelpTextGroupId = obj.HelpTextGroupId;
			HelpTextId = obj.HelpTextId;
		}

		#endregion
	}
}
