/*
 * Serializes a database schema into one XML document under a root element that carries the
 * application version. The document has three parts: every info area with its fields, a nesting of
 * info areas by their to-many links, and each info area's links with their field pairs. WriteXml
 * drives the whole output, and Write(IInfoAreaSchema) and Write(IFieldSchema) are virtual. The
 * relationship and link sections are written through Writer directly. Every pass skips info area
 * ids for which the schema returns no schema.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using update.Crm.Contracts.Schema;
using update.Crm.Core.Contracts;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Xml;

#endregion

namespace update.Crm.Xml {
	public class CoreSchemaXmlWriter
		: XmlWrappingWriter {
		/// <summary>
		/// Missing settings become a default SchemaXmlWriterSettings, and a locator on those
		/// settings takes precedence over ServiceManager.BestLocator.
		/// </summary>
		public CoreSchemaXmlWriter(XmlWriter writer, SchemaXmlWriterSettings settings = null)
			: base(writer, false) {
			Settings = settings ?? new SchemaXmlWriterSettings();
			Services = Settings.Services ?? ServiceManager.BestLocator;
		}

		public virtual void WriteXml(IDatabaseSchema schema) {
			WriteStartElement("root");
			WriteAttributeString("version",
								 update.Lib.ComponentModel.ApplicationBase<update.Crm.Contracts.ICrmBaseApplication>.
									 Current.VersionString);

			WriteStartElement("alltables");
			foreach (var infoAreaId in schema.InfoAreaIds) {
				var infoAreaSchema = schema[infoAreaId];
				if (infoAreaSchema == null)
					continue;

				// Info area and field names become element names, so EncodeName escapes characters
				// that XML names do not allow.
				WriteStartElement(XmlConvert.EncodeName(infoAreaSchema.InfoAreaName));
				Write(infoAreaSchema);
				WriteEndElement();
			}
			WriteEndElement();

			// Relationships are written before links, and both are siblings of alltables inside
			// root.
			WriteAllRelationships(schema);
			WriteAllLinks(schema);

			WriteEndElement();
		}

		private void WriteAllLinks(IDatabaseSchema schema) {
			Writer.WriteStartElement("links");
			foreach (var infoAreaId in schema.InfoAreaIds) {
				var infoAreaSchema = schema[infoAreaId];
				if (infoAreaSchema == null)
					continue;

				// A table element is written for each info area even when it has no links.
				var linkedInfoAreas = infoAreaSchema.GetLinkedInfoAreas(false).ToList();

				Writer.WriteStartElement("table");
				Writer.WriteAttributeString("id", infoAreaId);

				foreach (var link in linkedInfoAreas)
					WriteLink(link);

				Writer.WriteEndElement();
			}
			Writer.WriteEndElement();
		}

		private void WriteLink(ILinkSchema link) {
			Writer.WriteStartElement("link");
			if (link.LinkId > 0)
				// No output if the link is a generated internal field link
				Writer.WriteAttributeString("lid", XmlConvert.ToString(link.LinkId));

			if (link.ReverseLinkId > 0)
				Writer.WriteAttributeString("rlid", XmlConvert.ToString(link.ReverseLinkId));

			Writer.WriteAttributeString("tid", link.DestinationInfoAreaId);

			Writer.WriteStartElement("fields");
			foreach (var linkField in link.LinkFields)
				WriteLinkField(linkField);
			Writer.WriteEndElement();

			Writer.WriteEndElement();
		}

		public SchemaXmlWriterSettings Settings {
			get;
			private set;
		}

		protected update.Lib.Contracts.Services.IServiceLocator Services {
			get;
			private set;
		}

		public virtual void Write(IInfoAreaSchema schema) {
			// The fields are listed once so the count attribute matches the field elements
			// written. The attributes come before WriteFields because an XmlWriter accepts no
			// attributes once child content has started.
			var fields = schema.Fields.ToList();

			WriteAttributeString("index", XmlConvert.ToString(schema.InfoAreaIndex));
			WriteAttributeString("id", schema.InfoAreaId);
			WriteAttributeString("count", XmlConvert.ToString(fields.Count));
			WriteAttributeString("name", schema.InfoAreaLabel);

			WriteFields(fields);
		}

		/// <summary>
		/// Writes only the field elements, without the info area attributes that Write adds.
		/// </summary>
		public virtual void WriteFields(IInfoAreaSchema schema) {
			WriteFields(schema.Fields);
		}

		private void WriteFields(IEnumerable<IFieldSchema> fields) {
			foreach (var f in fields) {
				WriteStartElement(XmlConvert.EncodeName(f.Name));
				Write(f);
				WriteEndElement();
			}
		}

		public virtual void Write(IFieldSchema fieldSchema) {
			WriteAttributeString("fid", XmlConvert.ToString(fieldSchema.FieldId));
			WriteAttributeString("name", fieldSchema.Label);
			// The data type is written as the single character whose code is the DataType value.
			WriteAttributeString("type", ((char)fieldSchema.DataType).ToString(CultureInfo.InvariantCulture));
			WriteAttributeString("len", XmlConvert.ToString(fieldSchema.Length));
			WriteAttributeString("cat", XmlConvert.ToString(fieldSchema.CatalogNo));
			WriteAttributeString("ucat", XmlConvert.ToString(fieldSchema.CatalogParentFieldId));
			// Attributes and format are written as lowercase hex with an x prefix; for example,
			// 255 becomes xff.
			WriteAttributeString("attr", string.Format(CultureInfo.InvariantCulture, "x{0:x}", fieldSchema.Attributes));
			WriteAttributeString("ofmt", string.Format(CultureInfo.InvariantCulture, "x{0:x}", fieldSchema.Format));
		}

		/// <summary>
		/// Each id attribute is written only when it is non-negative and each value only when it is
		/// non-null, so absent parts leave no attribute.
		/// </summary>
		private void WriteLinkField(update.Crm.Core.Contracts.DataModelLinkField field) {
			Writer.WriteStartElement("field");

			if (field.SourceFieldId >= 0)
				Writer.WriteAttributeString("sfid", XmlConvert.ToString(field.SourceFieldId));

			if (field.TargetFieldId >= 0)
				Writer.WriteAttributeString("tfid", XmlConvert.ToString(field.TargetFieldId));

			if (field.SourceValue != null)
				Writer.WriteAttributeString("svalue", field.SourceValue);

			if (field.TargetValue != null)
				Writer.WriteAttributeString("tvalue", field.TargetValue);

			Writer.WriteEndElement();
		}

		private void WriteAllRelationships(IDatabaseSchema schema) {
			Writer.WriteStartElement("allrelationships");

			foreach (var infoAreaId in schema.InfoAreaIds) {
				var infoAreaSchema = schema[infoAreaId];
				if (infoAreaSchema == null)
					continue;

				var linkedInfoAreas = infoAreaSchema.GetLinkedInfoAreas(false).ToList();
				// Info areas that have a to-many link are not written as roots; they appear only
				// nested beneath the info area they link to.
				var hasParentRelationShips = linkedInfoAreas.Any(l => l.RelationType == InfoAreaRelationType.ToMany);

				if (!hasParentRelationShips) {
					Writer.WriteStartElement("table");
					Writer.WriteAttributeString("id", infoAreaId);

					WriteChildRelationships(schema, infoAreaSchema.InfoAreaId);

					Writer.WriteEndElement();
				}
			}

			Writer.WriteEndElement();
		}

		/// <summary>
		/// For each info area with a to-many link to the parent, writes a nested table and recurses
		/// with it as the new parent, so the XML follows the chain of links; each level scans every
		/// info area again.
		/// </summary>
		private void WriteChildRelationships(IDatabaseSchema schema, string parentInfoAreaId) {
			foreach (var infoAreaId in schema.InfoAreaIds) {
				var infoAreaSchema = schema[infoAreaId];
				if (infoAreaSchema == null)
					continue;

				var childLink = infoAreaSchema.GetLinkedInfoAreas(parentInfoAreaId, false)
											  .FirstOrDefault(l => l.RelationType == InfoAreaRelationType.ToMany);

				if (childLink != null) {
					Writer.WriteStartElement("table");
					Writer.WriteAttributeString("id", infoAreaId);
					// The type shows the link from the parent side: a ToMany child link inverts to
					// ToOne and prints as 1:N.
					Writer.WriteAttributeString("type", LinkTypeToString(Invert(childLink.LinkType)));

					WriteChildRelationships(schema, infoAreaSchema.InfoAreaId);

					Writer.WriteEndElement();
				}
			}
		}

		/// <summary>
		/// Swaps ToOne and ToMany and returns any other link type unchanged.
		/// </summary>
		private static InfoAreaLinkType Invert(InfoAreaLinkType linkType) {
			switch (linkType) {
				case InfoAreaLinkType.ToOne:
					return InfoAreaLinkType.ToMany;
				case InfoAreaLinkType.ToMany:
					return InfoAreaLinkType.ToOne;
				default:
					return linkType;
			}
		}

		/// <summary>
		/// Gives the cardinality text; a type not listed here yields null.
		/// </summary>
		private static string LinkTypeToString(InfoAreaLinkType linkType) {
			switch (linkType) {
				case InfoAreaLinkType.ToMany:
					return "N:1";
				case InfoAreaLinkType.ToOne:
					return "1:N";
				case InfoAreaLinkType.ToSelf:
					return "1:1";
				case InfoAreaLinkType.ToNM:
					return "N:M";
				default:
					return null;
			}
		}
	}
}
