/*
 * Writes a database schema as XML through a wrapped XmlWriter. WriteXml emits a Schema root
 * holding the source, the vertical and the application version, followed by one InfoArea element
 * per info area. Write(IInfoAreaSchema) writes each info area by calling WriteLinks, WriteFields
 * and WriteKeys in that order, and these call the Write overloads for links, fields and keys. Each
 * overload writes attributes before any child element, because XmlWriter accepts attributes only
 * before an element's content. The caller must therefore have just opened the element that the
 * overload fills. The service locator is resolved once in the constructor.
 */
namespace update.Crm.Xml {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using System.Xml.Schema;
	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Contracts.Schema;
	using update.Crm.Extensions;
	using update.Lib;
	using update.Lib.ComponentModel;
	using update.Lib.Contracts.Services;
	using update.Lib.Extensions;
	using update.Lib.Xml;

	/// <summary>
	/// Writer for an <see cref="IDatabaseSchema"/> instance.
	/// </summary>
	public class SchemaXmlWriter : XmlWrappingWriter {
		public SchemaXmlWriter(XmlWriter writer, SchemaXmlWriterSettings settings = null)
			: base(writer, false) {
			Settings = settings ?? new SchemaXmlWriterSettings();
			// Without a locator in the settings, the best available locator from ServiceManager is
			// used.
			Services = Settings.Services ?? ServiceManager.BestLocator;
		}

		public virtual void WriteXml(IDatabaseSchema schema) {
			// The application service supplies the VersionString written into the Version element.
			ICrmBaseApplication crmBaseApplication = Services.Get<ICrmBaseApplication>();

			WriteStartElement("Schema");
			WriteElementString("Source", schema.Source);
			WriteElementString("Vertical", schema.Vertical.ToString());
			WriteElementString("Version", crmBaseApplication.VersionString);

			WriteStartElement("InfoAreas");
			foreach (string infoAreaId in schema.InfoAreaIds) {
				IInfoAreaSchema infoAreaSchema = schema[infoAreaId];
				// Ids whose schema lookup returns null are skipped, so no empty InfoArea element
				// is written for them.
				if (infoAreaSchema == null)
					continue;

				WriteStartElement("InfoArea");
				// Write starts with attributes, so it must follow WriteStartElement directly.
				Write(infoAreaSchema);
				WriteEndElement();
			}
			WriteEndElement();

			WriteEndElement(); //</schema>
		}

		public SchemaXmlWriterSettings Settings { get; private set; }

		protected IServiceLocator Services { get; private set; }

		public virtual void Write(IInfoAreaSchema schema) {
			WriteAttributeString("Id", schema.InfoAreaId);
			WriteAttributeString("Index", XmlConvert.ToString(schema.InfoAreaIndex));
			WriteElementString("Label", schema.InfoAreaLabel);
			WriteElementString("Name", schema.InfoAreaName);

			// The order of these calls fixes the order of Links, Fields and Keys under each
			// InfoArea.
			WriteLinks(schema);
			WriteFields(schema);
			WriteKeys(schema);
		}

		public virtual void WriteFields(IInfoAreaSchema schema) {
			// Fields is written even when the info area has no fields.
			WriteStartElement("Fields");
			foreach (IFieldSchema fieldSchema in schema.Fields) {
				WriteStartElement("Field");
				Write(fieldSchema);
				WriteEndElement();
			}
			WriteEndElement();
		}

		public virtual void WriteLinks(IInfoAreaSchema schema) {
			IEnumerable<ILinkSchema> links = schema.GetLinkedInfoAreas(true);
			if (links == null)
				return;

			// Links is opened only when the first link arrives, so an info area without links gets
			// no empty Links element. The flag also tells the end of the method whether there is
			// an element to close.
			bool links_StartElementPending = true;
			foreach (ILinkSchema link in links) {
				if (links_StartElementPending) {
					WriteStartElement("Links");
					links_StartElementPending = false;
				}

				WriteStartElement("Link");
				Write(link);
				WriteEndElement();
			}
			// An end tag is written only if a start tag was written, which keeps the elements
			// balanced.
			if (!links_StartElementPending) {
				WriteEndElement();
			}
		}

		public virtual void WriteKeys(IInfoAreaSchema schema) {
			IKeySchemaCollection keysCollection = schema.Keys;
			if (keysCollection == null)
				return;

			// Keys uses the same lazy opening as Links.
			bool keys_StartElementPending = true;
			foreach (IKeySchema key in keysCollection) {
				if (keys_StartElementPending) {
					WriteStartElement("Keys");
					keys_StartElementPending = false;
				}

				WriteStartElement("Key");
				Write(key);
				WriteEndElement();
			}
			if (!keys_StartElementPending) {
				WriteEndElement();
			}
		}

		public virtual void Write(ILinkSchema link) {
			if (link == null)
				throw new ArgumentNullException("link");

			WriteAttributeString("LinkId", link.LinkId.ToString(CultureInfo.CurrentCulture));
			// Optional ids are left out at their unset value: a negative ReverseLinkId, or a zero
			// key id or KeySetLen.
			if (link.ReverseLinkId >= 0)
				WriteAttributeString("ReverseLinkId", link.ReverseLinkId.ToString(CultureInfo.CurrentCulture));
			if (link.SourceKeyId != 0)
				WriteAttributeString("SourceKeyId", link.SourceKeyId.ToString(CultureInfo.CurrentCulture));
			if (link.DestinationKeyId != 0)
				WriteAttributeString("DestinationKeyId", link.DestinationKeyId.ToString(CultureInfo.CurrentCulture));
			if (link.KeySetLen != 0)
				WriteAttributeString("KeySetLen", link.KeySetLen.ToString(CultureInfo.CurrentCulture));
			WriteAttributeString("SourceInfoAreaId", link.SourceInfoAreaId);
			WriteAttributeString("DestinationInfoAreaId", link.DestinationInfoAreaId);
			// Enum values are written as their names by ToString.
			WriteAttributeString("LinkType", link.LinkType.ToString());
			WriteAttributeString("RelationType", link.RelationType.ToString());
			WriteAttributeString("Flags", link.Flags.ToString());

			IEnumerable<update.Crm.Core.Contracts.DataModelLinkField> linkFields = link.LinkFields;
			// Fields is written even when the link has no link fields.
			WriteStartElement("Fields");
			foreach (update.Crm.Core.Contracts.DataModelLinkField linkField in linkFields) {
				WriteStartElement("LinkField");
				WriteAttributeString("SourceFieldId", linkField.SourceFieldId.ToString(CultureInfo.CurrentCulture));
				this.WriteAttributeStringIfNotNull("SourceValue", linkField.SourceValue);
				WriteAttributeString("TargetFieldId", linkField.TargetFieldId.ToString(CultureInfo.CurrentCulture));
				this.WriteAttributeStringIfNotNull("TargetValue", linkField.TargetValue);
				WriteEndElement();
			}
			WriteEndElement();
		}

		/// <summary>
		/// Unlike the other overloads, this one is not virtual.
		/// </summary>
		public void Write(IKeySchema key) {
			WriteAttributeString("KeyId", XmlConvert.ToString(key.KeyId));
			WriteAttributeString("KeyType", key.KeyType.ToString());
			WriteAttributeString("IsAutoNumbered", key.IsAutoNumbered.ToString());

			// Fields is left out when the key has no field list or the list is empty.
			if (key.Fields != null && key.Fields.Count > 0) {
				WriteStartElement("Fields");
				foreach (KeyFieldSchema keyFieldSchema in key.Fields) {
					WriteStartElement("Field");
					WriteAttributeString("FieldId", XmlConvert.ToString(keyFieldSchema.FieldId));
					WriteAttributeString("KeyFieldType", keyFieldSchema.KeyFieldType.ToString());
					WriteEndElement();
				}
				WriteEndElement();
			}
		}

		public virtual void Write(IFieldSchema fieldSchema) {
			WriteAttributeString("InfoAreaId", fieldSchema.InfoAreaId);
			WriteAttributeString("Index", XmlConvert.ToString(fieldSchema.FieldId));

			WriteAttributeString("Category", fieldSchema.Category.ToString());
			WriteAttributeString("Length", XmlConvert.ToString(fieldSchema.Length));
			WriteAttributeString("FieldType", fieldSchema.DataType.ToString());


			WriteAttributeString("Label", fieldSchema.Label);
			WriteAttributeString("Name", fieldSchema.Name);
			// MustField is written only when true, so a missing attribute means false.
			if (fieldSchema.MustField)
				WriteAttributeString("MustField", XmlConvert.ToString(true));

			int[] fieldArrayFieldIds = fieldSchema.FieldArrayFieldIds;
			// Only fields other than the first member of a field array get a pointer to that first
			// member. For example, with ids [10, 11, 12], fields 11 and 12 get
			// FieldArrayFirstFieldId 10.
			if (fieldArrayFieldIds != null && fieldArrayFieldIds.Length > 0 && fieldSchema.FieldId != fieldArrayFieldIds[0])
				WriteAttributeString("FieldArrayFirstFieldId", XmlConvert.ToString(fieldArrayFieldIds[0]));

			FieldAttributes fieldAttributes = fieldSchema.Attributes;

			// From here on only child elements follow, so every attribute of Field must already be
			// written.
			WriteElementString("Attributes", fieldAttributes.ToString());
			FieldFormats fieldFormat = fieldSchema.Format;
			WriteElementString("Format", fieldFormat.ToString());
			WriteElementString("Rights", fieldSchema.Rights.ToString());

			if (fieldSchema.IsCatalog()) {
				WriteStartElement("Catalog");
				WriteAttributeString("CatalogNo", XmlConvert.ToString(fieldSchema.CatalogNo));
				// ParentCatalogField holds AssociatedFieldId and is written only for catalogs that
				// have a parent catalog.
				if (fieldSchema.HasParentCatalog())
					WriteElementString("ParentCatalogField", XmlConvert.ToString(fieldSchema.AssociatedFieldId));
				WriteEndElement(); //</Catalog>
			}

			ILinkFieldSchema linkSchema = fieldSchema.Link;
			if (linkSchema != null) {
				WriteStartElement("Link");
				WriteAttributeString("InfoAreaId", linkSchema.DestinationInfoAreaId);
				WriteAttributeString("LinkId", XmlConvert.ToString(linkSchema.LinkId));
				WriteEndElement();
			}

			// The first member of a field array lists every member in order. With [10, 11, 12],
			// field 10 gets FieldId elements 10, 11 and 12.
			if (fieldArrayFieldIds != null && fieldArrayFieldIds.Length > 0 && fieldSchema.FieldId == fieldArrayFieldIds[0]) {
				WriteStartElement("FieldArrayFieldIds");
				foreach (int arrayFieldId in fieldArrayFieldIds) {
					WriteElementString("FieldId", XmlConvert.ToString(arrayFieldId));
				}
				WriteEndElement();
			}

			TelephoneFieldSchemaDetails telephoneDetails = fieldSchema.TelephoneDetails;
			// TelephoneDetails is written only when the field has telephone details.
			if (telephoneDetails != null) {
				WriteStartElement("TelephoneDetails");
				WriteAttributeString("CountryCodeFieldId", XmlConvert.ToString(telephoneDetails.CountryCodeFieldId));
				WriteAttributeString("AreaCodeFieldId", XmlConvert.ToString(telephoneDetails.AreaCodeFieldId));
				WriteAttributeString("TelephoneFieldId", XmlConvert.ToString(telephoneDetails.TelephoneFieldId));
				WriteAttributeString("ExtensionFieldId", XmlConvert.ToString(telephoneDetails.ExtensionFieldId));
				WriteAttributeString("PrefixInfoAreaId", telephoneDetails.PrefixInfoAreaId);
				WriteAttributeString("TelephoneInfoAreaId", telephoneDetails.TelephoneInfoAreaId);
				WriteAttributeString("Flags", telephoneDetails.Flags.ToString());
				WriteEndElement(); //</TelephoneDetails>
			}
		}
	}
}
