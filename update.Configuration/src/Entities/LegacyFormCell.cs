using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a LegacyFormCell entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("LegacyFormCell")]
	internal class LegacyFormCell : EntityBase
	{
		#region Constructors

		public LegacyFormCell()
		{
			LabelTextGroupId = -1;
			LabelTextId      = -1;
		}

		#endregion

		#region Public properties

		public int FormId
		{
			get;
			set;
		}

		public int FormTabId
		{
			get;
			set;
		}

		public int Row
		{
			get;
			set;
		}

		public int FieldId
		{
			get;
			set;
		}

		public int LabelTextGroupId
		{
			get;
			set;
		}

		public int LabelTextId
		{
			get;
			set;
		}

		public string Function
		{
			get;
			set;
		}

		public string ValueName
		{
			get;
			set;
		}

		public int ColSpan
		{
			get;
			set;
		}

		public string HookFunction
		{
			get;
			set;
		}

		public int FieldType
		{
			get;
			set;
		}

		public int Flags
		{
			get;
			set;
		}

		public string Attributes
		{
			get;
			set;
		}

		public string UriArgument
		{
			get;
			set;
		}

		public string ItemAttributes
		{
			get;
			set;
		}

		public string AdditionalInfo1
		{
			get;
			set;
		}

		public string AdditionalInfo2
		{
			get;
			set;
		}

		public string FormControlName
		{
			get;
			set;
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "LegacyFormCell"; }
		}

		#endregion

		#region Overriden protected methods

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "FormId":
					if (reader.IsEmptyElement) {FormId = 0; reader.Read(); break;}
					FormId = reader.ReadElementContentAsInt();
					break;

				case "FormTabId":
					if (reader.IsEmptyElement) {FormTabId = 0; reader.Read(); break;}
					FormTabId = reader.ReadElementContentAsInt();
					break;

				case "Row":
					if (reader.IsEmptyElement) {Row = 0; reader.Read(); break;}
					Row = reader.ReadElementContentAsInt();
					break;

				case "FieldId":
					if (reader.IsEmptyElement) {FieldId = 0; reader.Read(); break;}
					FieldId = reader.ReadElementContentAsInt();
					break;

				case "LabelTextGroupId":
					if (reader.IsEmptyElement) {LabelTextGroupId = 0; reader.Read(); break;}
					LabelTextGroupId = reader.ReadElementContentAsInt();
					break;

				case "LabelTextId":
					if (reader.IsEmptyElement) {LabelTextId = 0; reader.Read(); break;}
					LabelTextId = reader.ReadElementContentAsInt();
					break;

				case "Function":
					if (reader.IsEmptyElement) {Function = String.Empty; reader.Read(); break;}
					Function = reader.ReadElementContentAsString();
					break;

				case "ValueName":
					if (reader.IsEmptyElement) {ValueName = String.Empty; reader.Read(); break;}
					ValueName = reader.ReadElementContentAsString();
					break;

				case "ColSpan":
					if (reader.IsEmptyElement) {ColSpan = 0; reader.Read(); break;}
					ColSpan = reader.ReadElementContentAsInt();
					break;

				case "HookFunction":
					if (reader.IsEmptyElement) {HookFunction = String.Empty; reader.Read(); break;}
					HookFunction = reader.ReadElementContentAsString();
					break;

				case "FieldType":
					if (reader.IsEmptyElement) {FieldType = 0; reader.Read(); break;}
					FieldType = reader.ReadElementContentAsInt();
					break;

				case "Flags":
					if (reader.IsEmptyElement) {Flags = 0; reader.Read(); break;}
					Flags = reader.ReadElementContentAsInt();
					break;

				case "Attributes":
					if (reader.IsEmptyElement) {Attributes = String.Empty; reader.Read(); break;}
					Attributes = reader.ReadElementContentAsString();
					break;

				case "UriArgument":
					if (reader.IsEmptyElement) {UriArgument = String.Empty; reader.Read(); break;}
					UriArgument = reader.ReadElementContentAsString();
					break;

				case "ItemAttributes":
					if (reader.IsEmptyElement) {ItemAttributes = String.Empty; reader.Read(); break;}
					ItemAttributes = reader.ReadElementContentAsString();
					break;

				case "AdditionalInfo1":
					if (reader.IsEmptyElement) {AdditionalInfo1 = String.Empty; reader.Read(); break;}
					AdditionalInfo1 = reader.ReadElementContentAsString();
					break;

				case "AdditionalInfo2":
					if (reader.IsEmptyElement) {AdditionalInfo2 = String.Empty; reader.Read(); break;}
					AdditionalInfo2 = reader.ReadElementContentAsString();
					break;

				case "FormControlName":
					if (reader.IsEmptyElement) {FormControlName = String.Empty; reader.Read(); break;}
					FormControlName = reader.ReadElementContentAsString();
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

			writer.WriteStartElement("FormTabId");
			writer.WriteValue(FormTabId);
			writer.WriteEndElement();

			writer.WriteStartElement("Row");
			writer.WriteValue(Row);
			writer.WriteEndElement();

			writer.WriteStartElement("FieldId");
			writer.WriteValue(FieldId);
			writer.WriteEndElement();

			writer.WriteStartElement("LabelTextGroupId");
			writer.WriteValue(LabelTextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("LabelTextId");
			writer.WriteValue(LabelTextId);
			writer.WriteEndElement();

			if (Function != null)
			{
				writer.WriteStartElement("Function");
				writer.WriteValue(Function);
				writer.WriteEndElement();
			}

			if (ValueName != null)
			{
				writer.WriteStartElement("ValueName");
				writer.WriteValue(ValueName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("ColSpan");
			writer.WriteValue(ColSpan);
			writer.WriteEndElement();

			if (HookFunction != null)
			{
				writer.WriteStartElement("HookFunction");
				writer.WriteValue(HookFunction);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("FieldType");
			writer.WriteValue(FieldType);
			writer.WriteEndElement();

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();

			if (Attributes != null)
			{
				writer.WriteStartElement("Attributes");
				writer.WriteValue(Attributes);
				writer.WriteEndElement();
			}

			if (UriArgument != null)
			{
				writer.WriteStartElement("UriArgument");
				writer.WriteValue(UriArgument);
				writer.WriteEndElement();
			}

			if (ItemAttributes != null)
			{
				writer.WriteStartElement("ItemAttributes");
				writer.WriteValue(ItemAttributes);
				writer.WriteEndElement();
			}

			if (AdditionalInfo1 != null)
			{
				writer.WriteStartElement("AdditionalInfo1");
				writer.WriteValue(AdditionalInfo1);
				writer.WriteEndElement();
			}

			if (AdditionalInfo2 != null)
			{
				writer.WriteStartElement("AdditionalInfo2");
				writer.WriteValue(AdditionalInfo2);
				writer.WriteEndElement();
			}

			if (FormControlName != null)
			{
				writer.WriteStartElement("FormControlName");
				writer.WriteValue(FormControlName);
				writer.WriteEndElement();
			}
		}

		protected override object CreateClone()
		{
			return new LegacyFormCell(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="LegacyFormCell"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="LegacyFormCell"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected LegacyFormCell(LegacyFormCell obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

			FormId           = obj.FormId;
			FormTabId        = obj.FormTabId;
			Row              = obj.Row;
			FieldId          = obj.FieldId;
			LabelTextGroupId = obj.LabelTextGroupId;
			LabelTextId      = obj.LabelTextId;
			Function         = obj.Function;
			ValueName        = obj.ValueName;
			ColSpan          = obj.ColSpan;
			HookFunction     = obj.HookFunction;
			FieldType        = obj.FieldType;
			Flags            = obj.Flags;
			Attributes       = obj.Attributes;
			UriArgument      = obj.UriArgument;
			ItemAttributes   = obj.ItemAttributes;
			AdditionalInfo1  = obj.AdditionalInfo1;
			AdditionalInfo2  = obj.AdditionalInfo2;
			FormControlName  = obj.FormControlName;

		}

		#endregion
	}
}
