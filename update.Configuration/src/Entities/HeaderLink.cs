using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a HeaderLink entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("HeaderLink")]
	internal class HeaderLink : EntityBase
	{
		#region Constructors

		public HeaderLink()
		{
			TextGroupId    = -1;
			TextId         = -1;
		}

		#endregion

		#region Public properties

		public int HeaderId
		{
			get;
			set;
		}

		public int TextGroupId
		{
			get;
			set;
		}

		public int TextId
		{
			get;
			set;
		}

		public int MessageNo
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
			get { return "HeaderLink"; }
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

				case "TextGroupId":
					if (reader.IsEmptyElement) {TextGroupId = 0; reader.Read(); break;}
					TextGroupId = reader.ReadElementContentAsInt();
					break;

				case "TextId":
					if (reader.IsEmptyElement) {TextId = 0; reader.Read(); break;}
					TextId = reader.ReadElementContentAsInt();
					break;

				case "MessageNo":
					if (reader.IsEmptyElement) {MessageNo = 0; reader.Read(); break;}
					MessageNo = reader.ReadElementContentAsInt();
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

			writer.WriteStartElement("TextGroupId");
			writer.WriteValue(TextGroupId);
			writer.WriteEndElement();

			writer.WriteStartElement("TextId");
			writer.WriteValue(TextId);
			writer.WriteEndElement();

			writer.WriteStartElement("MessageNo");
			writer.WriteValue(MessageNo);
			writer.WriteEndElement();

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();
		}

		protected override object CreateClone()
		{
			return new HeaderLink(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="HeaderLink"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="HeaderLink"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected HeaderLink(HeaderLink obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

			HeaderId      = obj.HeaderId;
			TextGroupId   = obj.TextGroupId;
			TextId        = obj.TextId;
			MessageNo     = obj.MessageNo;
			Flags         = obj.Flags;

		}

		#endregion
	}
}
