using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace update.Configuration.Entities
{
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("FieldControlField")]
	class FieldControlField : EntityBase
	{
		#region Properties

		public string InfoAreaId { get; set; }
		public string FieldTextId { get; set; }

		#endregion
		#region Construction

		public FieldControlField()
		{
			Width = -1;
			LabelTextGroupId = -1;
			LabelTextId = -1;
			TableId = -1;
			LinkId = -1;
			ToolTipTextGroupId = -1;
			ToolTipTextId = -1;
		}

		#endregion
		#region Properties

		public int FieldControlId { get; set; }
		public int Width { get; set; }
		public int FieldId { get; set; }
		public int PanelId { get; set; }
		public int LabelTextGroupId { get; set; }
		public int LabelTextId { get; set; }
		public int Flags { get; set; }
		public int TableId { get; set; }
		public string Function { get; set; }
		public string WebConfigName { get; set; }
		public int LinkId { get; set; }
		public int ToolTipTextGroupId { get; set; }
		public int ToolTipTextId { get; set; }
		public string Token { get; set; }

		#endregion
		#region Xml

		protected override string XmlElementName
		{
			get { return "FieldControlField"; }
		}

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FieldControlId":
					if (reader.IsEmptyElement)
					{
						FieldControlId = 0;
						reader.Read();
					}
					else
					{
						FieldControlId = reader.ReadElementContentAsInt();
					}

					break;

				case "Width":
					if (reader.IsEmptyElement)
					{
						Width = 0;
						reader.Read();
					}
					else
					{
						Width = reader.ReadElementContentAsInt();
					}

					break;

				case "FieldId":
					if (reader.IsEmptyElement)
					{
						FieldId = 0;
						reader.Read();
					}
					else
					{
						FieldId = reader.ReadElementContentAsInt();
					}

					break;

				case "PanelId":
					if (reader.IsEmptyElement)
					{
						PanelId = 0;
						reader.Read();
					}
					else
					{
						PanelId = reader.ReadElementContentAsInt();
					}

					break;

				case "LabelTextGroupId":
					if (reader.IsEmptyElement)
					{
						LabelTextGroupId = 0;
						reader.Read();
					}
					else
					{
						LabelTextGroupId = reader.ReadElementContentAsInt();
					}

					break;

				case "LabelTextId":
					if (reader.IsEmptyElement)
					{
						LabelTextId = 0;
						reader.Read();
					}
					else
					{
						LabelTextId = reader.ReadElementContentAsInt();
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

				case "Function":
					if (reader.IsEmptyElement)
					{
						Function = string.Empty;
						reader.Read();
					}
					else
					{
						Function = reader.ReadElementContentAsString();
					}

					break;

				case "WebConfigName":
					if (reader.IsEmptyElement)
					{
						WebConfigName = string.Empty;
						reader.Read();
					}
					else
					{
						WebConfigName = reader.ReadElementContentAsString();
					}

					break;

				case "LinkId":
					if (reader.IsEmptyElement)
					{
						LinkId = 0;
						reader.Read();
					}
					else
					{
						LinkId = reader.ReadElementContentAsInt();
					}

					break;

				case "ToolTipTextGroupId":
					if (reader.IsEmptyElement)
					{
						ToolTipTextGroupId = 0;
						reader.Read();
					}
					else
					{
						ToolTipTextGroupId = reader.ReadElementContentAsInt();
					}

					break;

				case "ToolTipTextId":
					if (reader.IsEmptyElement)
					{
						ToolTipTextId = 0;
						reader.Read();
					}
					else
					{
						ToolTipTextId = reader.ReadElementContentAsInt();
					}

					break;

				case "Token":
					if (reader.IsEmptyElement)
					{
						Token = string.Empty;
						reader.Read();
					}
					else
					{
						Token = reader.ReadElementContentAsString();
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

			writer.WriteStartElement("FieldControlId");
			writer.WriteValue(FieldControlId);
			writer.WriteEndElement();

			writer.WriteStartElement("Width");
			writer.WriteValue(Width);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("PanelId");
			writer.WriteValue(PanelId);
			writer.WriteEndElement();

			writer.WriteStartElement("LabelTextGroupId");
			writer.WriteValue(LabelTextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("LabelTextId");
			writer.WriteValue(LabelTextId);
			writer.WriteEndElement();

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();

			writer.WriteStartElement("TableId");
			writer.WriteValue(TableId);
			writer.WriteEndElement();

			if (Function != null)
			{
				writer.WriteStartElement("Function");
				writer.WriteValue(Function);
				writer.WriteEndElement();
			}

			if (WebConfigName != null)
			{
				writer.WriteStartElement("WebConfigName");
				writer.WriteValue(WebConfigName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("LinkId");
			writer.WriteValue(LinkId);
			writer.WriteEndElement();

			writer.WriteStartElement("ToolTipTextGroupId");
			writer.WriteValue(ToolTipTextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("ToolTipTextId");
			writer.WriteValue(ToolTipTextId);
			writer.WriteEndElement();

			if (Token != null)
			{
				writer.WriteStartElement("Token");
				writer.WriteValue(Token);
				writer.WriteEndElement();
			}
		}

		protected override object CreateClone()
		{
			return new FieldControlField(this);
		}

		#endregion
		#region Clone

		protected FieldControlField(FieldControlField obj)
			: base(obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			InfoAreaId = obj.InfoAreaId;
			FieldTextId = obj.FieldTextId;
			FieldControlId = obj.FieldControlId;
			Width = obj.Width;
			FieldId = obj.FieldId;
			PanelId = obj.PanelId;
			LabelTextGroupId = obj.LabelTextGroupId;
			LabelTextId = obj.LabelTextId;
			Flags = obj.Flags;
			TableId = obj.TableId;
			Function = obj.Function;
			WebConfigName = obj.WebConfigName;
			LinkId = obj.LinkId;
			ToolTipTextGroupId = obj.ToolTipTextGroupId;
			ToolTipTextId = obj.ToolTipTextId;
			Token = obj.Token;
		}

		#endregion
	}
}
