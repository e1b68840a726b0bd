using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a LegacyFormTab entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("LegacyFormTab")]
	internal class LegacyFormTab : EntityBase
	{
		#region Constructors

		public LegacyFormTab()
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

		public int NumberOfRows
		{
			get;
			set;
		}

		public int NumberOfColumns
		{
			get;
			set;
		}

		public string Attributes
		{
			get;
			set;
		}

		public string Options
		{
			get;
			set;
		}

		public IEntityCollection<LegacyFormRow> Rows
		{
			get;
			set;
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "LegacyFormTab"; }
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

				case "LabelTextGroupId":
					if (reader.IsEmptyElement) {LabelTextGroupId = 0; reader.Read(); break;}
					LabelTextGroupId = reader.ReadElementContentAsInt();
					break;

				case "LabelTextId":
					if (reader.IsEmptyElement) {LabelTextId = 0; reader.Read(); break;}
					LabelTextId = reader.ReadElementContentAsInt();
					break;

				case "NumberOfRows":
					if (reader.IsEmptyElement) {NumberOfRows = 0; reader.Read(); break;}
					NumberOfRows = reader.ReadElementContentAsInt();
					break;

				case "NumberOfColumns":
					if (reader.IsEmptyElement) {NumberOfColumns = 0; reader.Read(); break;}
					NumberOfColumns = reader.ReadElementContentAsInt();
					break;

				case "Attributes":
					if (reader.IsEmptyElement) {Attributes = String.Empty; reader.Read(); break;}
					Attributes = reader.ReadElementContentAsString();
					break;

				case "Options":
					if (reader.IsEmptyElement) {Options = String.Empty; reader.Read(); break;}
					Options = reader.ReadElementContentAsString();
					break;

				case "LegacyFormRowCollection":
					if (Rows == null) { Rows = EntityCollection.Create<LegacyFormRow>(); }

					EntityXmlTools.Read<LegacyFormRow>(reader, Rows, null);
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

			writer.WriteStartElement("LabelTextGroupId");
			writer.WriteValue(LabelTextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("LabelTextId");
			writer.WriteValue(LabelTextId);
			writer.WriteEndElement();

			writer.WriteStartElement("NumberOfRows");
			writer.WriteValue(NumberOfRows);
			writer.WriteEndElement();

			writer.WriteStartElement("NumberOfColumns");
			writer.WriteValue(NumberOfColumns);
			writer.WriteEndElement();

			if (Attributes != null)
			{
				writer.WriteStartElement("Attributes");
				writer.WriteValue(Attributes);
				writer.WriteEndElement();
			}

			if (Options != null)
			{
				writer.WriteStartElement("Options");
				writer.WriteValue(Options);
				writer.WriteEndElement();
			}

			EntityXmlTools.Write<LegacyFormRow>(writer, Rows);
		}

		protected override object CreateClone()
		{
			return new LegacyFormTab(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="LegacyFormTab"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="LegacyFormTab"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected LegacyFormTab(LegacyFormTab obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

			FormId           = obj.FormId;
			FormTabId        = obj.FormTabId;
			LabelTextGroupId = obj.LabelTextGroupId;
			LabelTextId      = obj.LabelTextId;
			NumberOfRows     = obj.NumberOfRows;
			NumberOfColumns  = obj.NumberOfColumns;
			Attributes       = obj.Attributes;
			Options          = obj.Options;

			if (obj.Rows != null) { Rows = (IEntityCollection<LegacyFormRow>) obj.Rows.Clone(); }

		}

		#endregion
	}
}
