namespace update.Crm.Schema
{
	using System;
	using System.Globalization;
	using System.Xml;

	using update.Crm.Contracts.Schema;
	using update.Crm.Core.Contracts;
	using update.Lib.Xml;
	using update.Lib;

	/// <summary>
	/// Represents a link field schema.
	/// </summary>
	class LinkFieldSchema : ILinkFieldSchema, ICloneable
	{
		/// <summary>
		/// Creates new <see cref="LinkFieldSchema"/> using given <see cref="DataModelReferenceField"/>.
		/// </summary>
		/// <param name="field">
		/// Related data model referece field.
		/// </param>
		/// <returns>
		/// <see cref="LinkFieldSchema"/>.
		/// </returns>
		public static LinkFieldSchema Create(DataModelReferenceField field)
		{
			if (field == null)
			{
				throw new ArgumentNullException(nameof(field));
			}

			var destinationInfoAreaId = field.ReferencedInfoAreaId;

			// Generic links have no fixed destination, so the destination info area is written as
			// null.
			if (LinkIds.IsGenericLink(field.LinkId))
			{
				destinationInfoAreaId = null;
			}

			return new LinkFieldSchema
			{
				LinkId = field.LinkId,
				DestinationInfoAreaId = destinationInfoAreaId,
				Fields = field.ReferencedFieldLinks,
				Format = field.ReferencedFieldFormat,
			};
		}

		/// <summary>
		/// Used link id.
		/// </summary>
		public int LinkId
		{
			get;
			set;
		}
		
		/// <summary>
		/// Used destination info area.
		/// </summary>
		public string DestinationInfoAreaId
		{
			get;
			set;
		}
		
		/// <summary>
		/// 'Presentation+Links' string to define a link field to web.
		/// </summary>
		public string Format
		{
			get;
			set;
		}

		/// <summary>
		/// Data model fields.
		/// </summary>
		public DataModelLinkField[] Fields
		{
			get;
			set;
		}

		/// <summary>
		/// Write link field as XML.
		/// </summary>
		/// <param name="writer">
		/// The XML writer to use to write this link field.
		/// </param>
		public void WriteXml(XmlWriter writer)
		{
			if (writer == null)
			{
				throw new ArgumentNullException(nameof(writer));
			}
			// Numbers are written with the invariant culture, so the output does not depend on the
			// machine's culture settings.
			writer.WriteAttributeString("LinkId", LinkId.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("DestinationInfoAreaId", DestinationInfoAreaId);
			writer.WriteAttributeString("Format", Format);
			writer.WriteStartElement("Fields");
			// Fields must not be null here; Create and Clone may leave it null, in which case this
			// loop throws.
			foreach (DataModelLinkField field in Fields)
			{
				writer.WriteStartElement("LinkField");
				writer.WriteAttributeString("SourceFieldId",
					field.SourceFieldId.ToString(CultureInfo.InvariantCulture));
				// Optional values are omitted rather than written empty, so a reader can tell a
				// missing value from an empty one.
				writer.WriteAttributeStringIfNotNull("SourceValue", field.SourceValue);
				writer.WriteAttributeString("TargetFieldId",
					field.TargetFieldId.ToString(CultureInfo.InvariantCulture));
				writer.WriteAttributeStringIfNotNull("TargetValue", field.TargetValue);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Clone this object.
		/// </summary>
		/// <returns>
		/// A clone of this object.
		/// </returns>
		public object Clone()
		{
			// The array is copied but its elements are shared with the original.
			return new LinkFieldSchema
			{
				LinkId = LinkId,
				DestinationInfoAreaId = DestinationInfoAreaId,
				Fields = Fields == null ? null : (DataModelLinkField[])Fields.Clone(),
				Format = Format,
			};
		}

		/// <summary>
		/// Returns a string that represents the current <see cref="LinkFieldSchema"/>.
		/// </summary>
		/// <returns>
		/// A string that represents the current <see cref="LinkFieldSchema"/>.
		/// </returns>
		public override string ToString()
		{
			// Example: destination "FI" and link 3 give "$Link[FI:3]"; a generic link gives
			// "$Link[:3]".
			return string.Format(CultureInfo.InvariantCulture, "$Link[{0}:{1}]",
				this.DestinationInfoAreaId, this.LinkId);
		}
	}
}
