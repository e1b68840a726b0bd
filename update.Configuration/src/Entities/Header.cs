using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Configuration;

namespace update.Configuration.Entities
{
	/// <summary>
	/// Represents a Header entity.
	/// </summary>
	[GeneratedCode("update.datamodel.codegenerator", "8.0")]
	[ExcludeFromCodeCoverage]
	[ConfigurationEntity("Header")]
	internal class Header : EntityBase
	{
		#region Constructors

		public Header()
		{
			HeaderTypeId   = -1;
			HeaderGroupId  = -1;
			TextGroupId    = -1;
			TextId         = -1;
		}

		#endregion

		#region Public properties

		public int HeaderTypeId
		{
			get;
			set;
		}

		public int HeaderGroupId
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

		public string ImageName
		{
			get;
			set;
		}

		public int Flags
		{
			get;
			set;
		}

		public string AttributeListName
		{
			get;
			set;
		}

		public string Description
		{
			get;
			set;
		}

		public IEntityCollection<HeaderButton> Buttons
		{
			get;
			set;
		}

		public IEntityCollection<HeaderInfoArea> InfoAreas
		{
			get;
			set;
		}

		public IEntityCollection<HeaderLink> Links
		{
			get;
			set;
		}

		#endregion

		#region Overriden protected properties

		protected override string XmlElementName
		{
			get { return "Header"; }
		}

		#endregion

		#region Overriden protected methods

		protected override void ReadXmlElement(XmlReader reader)
		{
			switch (reader.Name)
			{
				case "HeaderTypeId":
					if (reader.IsEmptyElement) {HeaderTypeId = 0; reader.Read(); break;}
					HeaderTypeId = reader.ReadElementContentAsInt();
					break;

				case "HeaderGroupId":
					if (reader.IsEmptyElement) {HeaderGroupId = 0; reader.Read(); break;}
					HeaderGroupId = reader.ReadElementContentAsInt();
					break;

				case "TextGroupId":
					if (reader.IsEmptyElement) {TextGroupId = 0; reader.Read(); break;}
					TextGroupId = reader.ReadElementContentAsInt();
					break;

				case "TextId":
					if (reader.IsEmptyElement) {TextId = 0; reader.Read(); break;}
					TextId = reader.ReadElementContentAsInt();
					break;

				case "ImageName":
					if (reader.IsEmptyElement) {ImageName = String.Empty; reader.Read(); break;}
					ImageName = reader.ReadElementContentAsString();
					break;

				case "Flags":
					if (reader.IsEmptyElement) {Flags = 0; reader.Read(); break;}
					Flags = reader.ReadElementContentAsInt();
					break;

				case "AttributeListName":
					if (reader.IsEmptyElement) {AttributeListName = String.Empty; reader.Read(); break;}
					AttributeListName = reader.ReadElementContentAsString();
					break;

				case "Description":
					if (reader.IsEmptyElement) {Description = String.Empty; reader.Read(); break;}
					Description = reader.ReadElementContentAsString();
					break;

				case "HeaderButtonCollection":
					if (Buttons == null) { Buttons = EntityCollection.Create<HeaderButton>(); }

					EntityXmlTools.Read<HeaderButton>(reader, Buttons, null);
					break;

				case "HeaderInfoAreaCollection":
					if (InfoAreas == null) { InfoAreas = EntityCollection.Create<HeaderInfoArea>(); }

					EntityXmlTools.Read<HeaderInfoArea>(reader, InfoAreas, null);
					break;

				case "HeaderLinkCollection":
					if (Links == null) { Links = EntityCollection.Create<HeaderLink>(); }

					EntityXmlTools.Read<HeaderLink>(reader, Links, null);
					break;

				default:
					base.ReadXmlElement(reader);
					break;
			}
		}

		protected override void WriteXmlElements(XmlWriter writer)
		{
			base.WriteXmlElements(writer);

			writer.WriteStartElement("HeaderTypeId");
			writer.WriteValue(HeaderTypeId);
			writer.WriteEndElement();

			writer.WriteStartElement("HeaderGroupId");
			writer.WriteValue(HeaderGroupId);
			writer.WriteEndElement();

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

			writer.WriteStartElement("Flags");
			writer.WriteValue(Flags);
			writer.WriteEndElement();

			if (AttributeListName != null)
			{
				writer.WriteStartElement("AttributeListName");
				writer.WriteValue(AttributeListName);
				writer.WriteEndElement();
			}

			if (Description != null)
			{
				writer.WriteStartElement("Description");
				writer.WriteValue(Description);
				writer.WriteEndElement();
			}

			EntityXmlTools.Write<HeaderButton>(writer, Buttons);

			EntityXmlTools.Write<HeaderInfoArea>(writer, InfoAreas);

			EntityXmlTools.Write<HeaderLink>(writer, Links);
		}

		protected override object CreateClone()
		{
			return new Header(this);
		}

		/// <summary>
		/// Copy constructor. Constructs a new <see cref="Header"/> from an existing one.
		/// </summary>
		/// <param name="obj">The <see cref="Header"/> to clone.</param>
		/// <exception cref="ArgumentNullException"><paramref name="obj"/> is a null reference.</exception>
		protected Header(Header obj) : base(obj)
		{
			if (obj == null) { throw new ArgumentNullException("obj"); }

			HeaderTypeId      = obj.HeaderTypeId;
			HeaderGroupId     = obj.HeaderGroupId;
			TextGroupId       = obj.TextGroupId;
			TextId            = obj.TextId;
			ImageName         = obj.ImageName;
			Flags             = obj.Flags;
			AttributeListName = obj.AttributeListName;
			Description       = obj.Description;

			if (obj.Buttons != null) { Buttons = (IEntityCollection<HeaderButton>) obj.Buttons.Clone(); }

			if (obj.InfoAreas != null) { InfoAreas = (IEntityCollection<HeaderInfoArea>) obj.InfoAreas.Clone(); }

			if (obj.Links != null) { Links = (IEntityCollection<HeaderLink>) obj.Links.Clone(); }
		}

		#endregion
	}
}
