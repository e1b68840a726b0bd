using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a HeaderButton entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("HeaderButton")]
	internal class HeaderButton : EntityBase
	{
		#region Constructors

		public HeaderButton()
		{
		}

		#endregion

		#region Public properties

		public int HeaderId
		{
			get;
			set;
		}

		public string ButtonName
		{
			get;
			set;
		}

		public int Flags
		{
			get;
			set;
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "HeaderButton"; }
		}

		#endregion

		#region Overriden protected methods

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "HeaderId":
					if (reader.IsEmptyElement) {HeaderId = 0; reader.Read(); break;}
					HeaderId = reader.ReadElementContentAsInt();
					break;

				case "ButtonName":
					if (reader.IsEmptyElement) {ButtonName = String.Empty; reader.Read(); break;}
					ButtonName = reader.ReadElementContentAsString();
					break;

				case "Flags":
					if (reader.IsEmptyElement) {Flags = 0; reader.Read(); break;}
					Flags = reader.ReadElementContentAsInt();
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("HeaderId");
			writer.WriteValue(HeaderId);
			writer.WriteEndElement();

			if (ButtonName != null)
			{
				writer.WriteStartElement("ButtonName");
				writer.WriteValue(ButtonName);
				writer.WriteEndElement();
			}

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new HeaderButton(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="HeaderButton"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="HeaderButton"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected HeaderButton(HeaderButton obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

			HeaderId   = obj.HeaderId;
			ButtonName = obj.ButtonName;
			Flags      = obj.Flags;

		}

		#endregion
	}
}
