using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a LegacyFormCellType entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("LegacyFormCellType")]
	internal class LegacyFormCellType : EntityBase
	{
		#region Constructors

		public LegacyFormCellType()
		{
		}

		#endregion

		#region Public properties

		public bool HasText
		{
			get;
			set;
		}

		public bool HasFunction
		{
			get;
			set;
		}

		public bool HasUriArgument
		{
			get;
			set;
		}

		public bool HasHookFunction
		{
			get;
			set;
		}

		public bool HasAttribute
		{
			get;
			set;
		}

		public bool HasName
		{
			get;
			set;
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "LegacyFormCellType"; }
		}

		#endregion

		#region Overriden protected methods

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "HasText":
					if (reader.IsEmptyElement) {HasText = false; reader.Read(); break;}
					HasText = reader.ReadElementContentAsBoolean();
					break;

				case "HasFunction":
					if (reader.IsEmptyElement) {HasFunction = false; reader.Read(); break;}
					HasFunction = reader.ReadElementContentAsBoolean();
					break;

				case "HasUriArgument":
					if (reader.IsEmptyElement) {HasUriArgument = false; reader.Read(); break;}
					HasUriArgument = reader.ReadElementContentAsBoolean();
					break;

				case "HasHookFunction":
					if (reader.IsEmptyElement) {HasHookFunction = false; reader.Read(); break;}
					HasHookFunction = reader.ReadElementContentAsBoolean();
					break;

				case "HasAttribute":
					if (reader.IsEmptyElement) {HasAttribute = false; reader.Read(); break;}
					HasAttribute = reader.ReadElementContentAsBoolean();
					break;

				case "HasName":
					if (reader.IsEmptyElement) {HasName = false; reader.Read(); break;}
					HasName = reader.ReadElementContentAsBoolean();
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("HasText");
			writer.WriteValue(HasText);
			writer.WriteEndElement();

			writer.WriteStartElement("HasFunction");
			writer.WriteValue(HasFunction);
			writer.WriteEndElement();

			writer.WriteStartElement("HasUriArgument");
			writer.WriteValue(HasUriArgument);
			writer.WriteEndElement();

			writer.WriteStartElement("HasHookFunction");
			writer.WriteValue(HasHookFunction);
			writer.WriteEndElement();

			writer.WriteStartElement("HasAttribute");
			writer.WriteValue(HasAttribute);
			writer.WriteEndElement();

			writer.WriteStartElement("HasName");
			writer.WriteValue(HasName);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new LegacyFormCellType(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="LegacyFormCellType"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="LegacyFormCellType"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected LegacyFormCellType(LegacyFormCellType obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

			HasText        = obj.HasText;
			HasFunction    = obj.HasFunction;
			HasUriArgument = obj.HasUriArgument;
			HasHookFunction = obj.HasHookFunction;
			HasAttribute   = obj.HasAttribute;
			HasName        = obj.HasName;

		}

		#endregion
	}
}
