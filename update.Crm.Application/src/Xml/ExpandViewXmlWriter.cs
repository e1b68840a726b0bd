/*
 * Writes an expand view as one XML export document. An export root holds optional locale settings,
 * a captioned table element for the root business object, optional link URLs and one tab element
 * per panel with a field element per field. Optional catalogs, the field-control configuration and
 * variables follow. A field whose function starts with "§" stands for all fields of the panel
 * named by the rest of it. Each written field also pulls in the unshown members of its schema
 * field array. Per field, the writer resolves linked records, schema and conditional rights,
 * catalog codes and rep names before writing attributes and text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

using update.Configuration;
using update.Configuration.Contracts;
using update.Configuration.Extensions;

using update.Lib;
using update.Lib.Extensions;
using update.Lib.Xml;

using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Schema;
using FieldRights = update.Crm.Core.Contracts.RightsFlags;

namespace update.Crm.Xml {
	partial class ExpandViewXmlWriter: XmlWriterBase {
		#region Constructors

		public ExpandViewXmlWriter(XmlWriter xmlWriter, ExpandXmlWriterSettings settings) : base(xmlWriter, settings, true) {}

		#endregion

		#region Properties

		/// <summary>
		/// Exposes the base settings as ExpandXmlWriterSettings, the type the constructor takes.
		/// </summary>
		public new ExpandXmlWriterSettings Settings { get { return (ExpandXmlWriterSettings)base.Settings; } }

		#endregion

		#region Methods
		
		#region Public Methods

		/// <summary>
		/// The view is expected to have a "Root" item, which supplies the business object and its
		/// conditional rights. With a null business object the export still gets locale settings,
		/// configuration and variables as enabled, but no table, tabs or catalogs. The method
		/// closes the root, ends the document and flushes.
		/// </summary>
		public void Write(Contracts.Views.ExpandView view) {
			var fieldControl = view.FieldControl;
			var businessObject = view.Items["Root"].BusinessObject;
			var conditionalRights = view.Items["Root"].ConditionalRights;

			WriteStartElement("export");

			if(Settings.EmitLocaleSettings) {
				this.Write(Session.BuildLocaleSettings());
			}

			if(businessObject != null) {
				WriteTableStartElement(businessObject);

				string caption = Settings.Caption;
				// An explicit Settings.Caption, even an empty one, wins over the view's table
				// caption, and only null falls back.
				if(caption == null && view.TableCaption != null) { caption = view.TableCaption.Text; }

				this.WriteStringIfNotNull(caption);
				WriteEndElement();

				if(Settings.EmitLinks) {
					WriteUrls(businessObject.Uid);
				}

				foreach(var panel in fieldControl.Panels) {
					if(panel.Fields == null) { continue; }
					// Panels without fields or displayed as table columns get no tab element.
					if(panel.DisplayAs == FieldPanelDisplayType.TableColumns) { continue; }

					WriteStartElement("tab");
					WriteAttributeString("tabname", panel.Label.GetText(string.Empty));

					foreach(var field in panel.Fields) {
						// A function such as "§Address" writes the fields of the panel named
						// "Address" inside the current tab, in place of the placeholder field
						// itself. An unknown panel name writes nothing. The referenced panel still
						// gets its own tab in the outer loop unless it is skipped there.
						if(!string.IsNullOrEmpty(field.Function) && field.Function.StartsWith("§", StringComparison.CurrentCulture)) {
							var placeholderPanel = fieldControl.Panels.FirstOrDefault(p => p.Name == field.Function.Substring(1));
							if(placeholderPanel != null && placeholderPanel.Fields != null) {
								foreach(var placeholderFieldInfo in placeholderPanel.Fields) {
									Write(businessObject, placeholderFieldInfo, fieldControl, conditionalRights);
								}
							}

							continue;
						}

						Write(businessObject, field, fieldControl, conditionalRights);
					} // foreach(field)

					WriteEndElement();
				} // foreach(panel)

				if(Settings.EmitCatalogs) {
					// Catalogs come from a separate ResultSetXmlWriter that writes into this same
					// output with the same caches.
					CreateResultSetXmlWriter(this).WriteCatalogs(new[] { businessObject });
				}
			} // if(businessObject != null)

			if(Settings.EmitConfiguration) {
				WriteStartElement("Configuration");
				// The element records the field control's runtime type name before the control
				// writes its own XML.
				WriteAttributeString("UnitType", fieldControl.GetType().FullName);
				fieldControl.WriteXml(this);
				WriteEndElement();
			}

			if(Settings.EmitVariables) {
				CreateResultSetXmlWriter(this).WriteVariables();
			}

			WriteEndElement();
			WriteEndDocument();
			Flush();
		} // Write(view)
		
		#endregion

		#region Private Methods

		/// <summary>
		/// Writes the field, then the other members of its schema field array.
		/// </summary>
		private void Write(IBusinessObject businessObject, FieldInfo fieldInfo, FieldControl fieldControl, ICollection<ConditionalRight> conditionalRights) {
			Write(businessObject, fieldInfo, conditionalRights);
			WriteOtherArrayFields(businessObject, fieldInfo, fieldControl, conditionalRights);
		} // Write(fieldInfo)

		/// <summary>
		/// Writes the other fields of the field's array that the field control does not show itself,
		/// each with the schema's label.
		/// </summary>
		private void WriteOtherArrayFields(IBusinessObject businessObject, FieldInfo fieldInfo, FieldControl fieldControl, ICollection<ConditionalRight> conditionalRights) {
			if(fieldInfo.InfoAreaId == null) { return; }
			var infoAreaSchema = DatabaseSchema[fieldInfo.InfoAreaId];
			var fieldSchema = (infoAreaSchema == null) ? null : infoAreaSchema[fieldInfo.FieldId];
			if(fieldSchema == null || fieldSchema.FieldArrayFieldIds == null) { return; }
			foreach(var fieldId in fieldSchema.FieldArrayFieldIds) {
				// The field itself is skipped, and so is any array member that any panel already
				// shows for the same info area and link. For example, with array fields 10, 11 and
				// 12 and a panel showing 10 and 12, only 11 is added here.
				if(fieldId == fieldInfo.FieldId) { continue; }
				if(fieldControl.Panels.Any(p => p.Fields != null && p.Fields.Any(f => f.InfoAreaId == fieldInfo.InfoAreaId && f.LinkId == fieldInfo.LinkId && f.FieldId == fieldId))) { continue; }
				// The label is cleared so the core Write falls back to the schema label.
				Write(businessObject, new FieldInfo(fieldInfo) { FieldId = fieldId, Label = null }, conditionalRights);
			}
		}

		private void Write(IBusinessObject businessObject, FieldInfo fieldInfo, ICollection<ConditionalRight> conditionalRights) {
			if(fieldInfo.InfoAreaId == null) { return; }
			// Fields flagged HiddenInMobile produce no element at all.
			if(fieldInfo.Attributes != null && fieldInfo.Attributes.Any(a => a.AttributeId == FieldAttributeId.HiddenInMobile)) {
				return;
			}

			// A field counts as linked when its link id isn't -1 or its info area differs from the
			// object's. The linked object is fetched by link name and only this field is read.
			// Without a linked object, businessObject becomes null, and the element gets schema
			// attributes but no value.
			if((fieldInfo.LinkId != -1) || (fieldInfo.InfoAreaId != businessObject.InfoArea.InfoAreaId)) {
				// Linked field
				businessObject = businessObject.GetLinkedBusinessObject(LinkTools.FormatLinkName(fieldInfo.InfoAreaId, fieldInfo.LinkId));
				if(businessObject != null) {
					businessObject.Read(fieldInfo.FieldId);
				}
			}

			var fieldInfoAreaId = fieldInfo.InfoAreaId;
			var fieldNo = fieldInfo.FieldId;
			var fieldSchema = DatabaseSchema[fieldInfoAreaId];
			var fieldInfoSchema = (fieldSchema == null) ? null : fieldSchema[fieldNo];
			var fieldName = fieldInfoSchema.Name;
			var xmlNames = XmlNames;

			// Fields with no base field id (FieldIdBase of zero or less) are dropped before any
			// element starts.
			if(Settings.EmitOnlyBaseFields && DatabaseSchema[fieldInfo.InfoAreaId][fieldInfo.FieldId].FieldIdBase <= 0) {
				return;
			}

			// A BurnImageFieldBuiltinKey attribute makes the field a placeholder. Its label is
			// emptied and it gets a placeholder attribute. Rights checks are skipped, and its
			// value text is left out, though catalog and value attributes may still be written.
			var fieldIsPlaceholder = ((fieldInfo.Attributes != null) && fieldInfo.Attributes.Any(a => a.AttributeId == FieldAttributeId.BurnImageFieldBuiltinKey));

			WriteStartElement(xmlNames.FieldTag);

			// ExportPhysicalInfoAreaIds writes the base info area id in place of the field's own.
			WriteAttributeString(xmlNames.TableShortAttribute, Settings.ExportPhysicalInfoAreaIds ? fieldSchema.BaseInfoAreaId() : fieldSchema.InfoAreaId);
			if(Settings.EmitBaseFieldIds) { this.WriteAttributeStringIfNotNullOrEmpty(xmlNames.TableCoreAttribute, fieldSchema.InfoAreaIdBase); }
			WriteAttributeString(xmlNames.FieldNoAttribute, fieldNo.ToString(CultureInfo.InvariantCulture));
			if(Settings.EmitBaseFieldIds && (fieldInfoSchema.FieldIdBase > 0)) { WriteAttributeString(xmlNames.FidCoreAttribute, fieldInfoSchema.FieldIdBase.ToString(CultureInfo.InvariantCulture)); }
			WriteAttributeString(xmlNames.FieldNameAttribute, fieldName);
			WriteAttributeString(xmlNames.FieldLengthAttribute, XmlConvert.ToString(fieldInfoSchema.Length));
			WriteAttributeString(xmlNames.FieldTypeAttribute, fieldInfoSchema.DataType.ToString());
			if(fieldInfoSchema.MustField) { WriteAttributeString(xmlNames.FieldMandatoryAttribute, XmlConvert.ToString(fieldInfoSchema.MustField)); }

			var label = fieldInfo.Label.GetText();
			// The field control's label is used unless its text is empty.
			if(string.IsNullOrEmpty(label)) { label = fieldInfoSchema.Label; }
			WriteAttributeString(xmlNames.FieldLabelAttribute, fieldIsPlaceholder ? string.Empty : label);
			this.WriteAttributeStringIfNotNull(xmlNames.PrefixAttribute, fieldInfo.Alias);
			if(fieldIsPlaceholder) { WriteAttributeString(xmlNames.FieldPlaceholderAttribute, XmlConvert.ToString(fieldIsPlaceholder)); }
			if(fieldInfoSchema.IsHtmlField()) {
				WriteAttributeString(xmlNames.DisableEscaping, XmlConvert.ToString(true));
			}

			string value = null;

			bool showAsUnreadable = false;
			// The field shows as unreadable when the schema grants no read right. It also does
			// when a conditional right names this field with both View and Read in its reason. A
			// record-wide conditional right (field id -1) with both View and Browse counts too, if
			// a record is present and the info area grants View. For example, reason View|Read on
			// field 5 hides field 5, while View alone does not. The first match ends the loop.
			if(((fieldInfoSchema.Rights & FieldRights.Read) == FieldRights.None) && !fieldIsPlaceholder) {
				showAsUnreadable = true;
			}
			else if((conditionalRights != null) && !fieldIsPlaceholder) {
				foreach(var conditionalRight in conditionalRights) {
					if((conditionalRight.FieldId == fieldNo) && ((conditionalRight.Reason & (AccessType.View | AccessType.Read)) == (AccessType.View | AccessType.Read))) {
						showAsUnreadable = true;
						break;
					}
					else if((conditionalRight.FieldId == -1) && (businessObject != null) && ((fieldSchema.Rights & InfoAreaRights.View) == InfoAreaRights.View) && ((conditionalRight.Reason & (AccessType.View | AccessType.Browse)) == (AccessType.View | AccessType.Browse))) {
						showAsUnreadable = true;
						break;
					}
				}
			}

			// Unreadable fields get a fixed text from Texts.Current in place of their value, with
			// no value attributes.
			if(showAsUnreadable) {
				value = Texts.Current.TXT_common_text_14;
				this.WriteStringIfNotNullOrEmpty(value);
				WriteEndElement(); // FieldTag
				return;
			}

			// Value ...
			if((businessObject != null) && businessObject.IsSet(fieldNo)) {
				value = businessObject.Get(fieldNo);

				// With legacy string-code encoding, catalog fields hold a numeric code, so a value
				// of "3" is looked up in the field's catalog. When found, the catalog number, raw
				// code, parent code (if 0 or more), tenant (if not 0) and external key become
				// attributes, and the text becomes the catalog text. A non-numeric value or an
				// unknown code gives empty text.
				if((businessObject.CatalogValueEncoding == CatalogValueEncoding.LegacyStringCode) && fieldInfoSchema.IsCatalog()) {
					var catalogValues = CatalogsCache.GetValues(businessObject, fieldNo);

					int externalValue;
					if(int.TryParse(value, out externalValue)) {
						ICatalogValue catalogValue;
						catalogValues.TryFromCode(externalValue, out catalogValue);

						if(catalogValue != null) {
							WriteAttributeString(xmlNames.CatNoAttribute, fieldInfoSchema.CatalogNo.ToString(CultureInfo.InvariantCulture));
							WriteAttributeString(xmlNames.CatValAttribute, value);
							if(catalogValue.ParentCode >= 0) { WriteAttributeString(xmlNames.ParCatValAttribute, catalogValue.ParentCode.ToString(CultureInfo.InvariantCulture)); }
							if(catalogValue.TenantNo != 0) { WriteAttributeString(xmlNames.TenantNoAttribute, catalogValue.TenantNo.ToString(CultureInfo.InvariantCulture)); }
							this.WriteAttributeStringIfNotNullOrEmpty(xmlNames.ExtKeyAttribute, catalogValue.ExternalKey);
							value = catalogValue.Text;
						}
						else {
							value = string.Empty;
						}
					}
					else {
						value = string.Empty;
					}
				}
				else if(fieldInfoSchema.IsRepField() && Settings.EmitRepNames) {
					value = (fieldInfoSchema.DataType == FieldDataType.ResponsibilityRef) ? RepsCache.TryGetName(businessObject.GetInt32(fieldNo, 0)) : RepsCache.TryGetParticipantNames(value);
				}
				else {
					value = FormatField(businessObject, fieldNo);
				}

				// Notice fields get their line breaks replaced by spaces unless EmitLineBreaks is
				// set.
				if((value != null) && (fieldInfoSchema.DataType == FieldDataType.Notice) && !Settings.EmitLineBreaks) {
					value = value.ReplaceLineBreaks(" ");
				}

				// When the text is formatted for the user's culture, date, time, numeric and
				// responsibility fields also carry an invariant-format copy in the value
				// attribute.
				if(!Settings.EmitInvariantFormat) {
					if(
						(fieldInfoSchema.DataType == FieldDataType.DateTime) ||
						(fieldInfoSchema.DataType == FieldDataType.Date) ||
						(fieldInfoSchema.DataType == FieldDataType.Time) ||
						(fieldInfoSchema.DataType == FieldDataType.DateTimeSpan) ||
						(fieldInfoSchema.DataType == FieldDataType.Numeric) ||
						(fieldInfoSchema.DataType == FieldDataType.ResponsibilityRef)) {
						var valueAttribute = FormatField(businessObject, fieldNo, update.Lib.TypeConverter.InvariantTypeConverter);
						this.WriteAttributeStringIfNotNullOrEmpty(xmlNames.ValueAttribute, valueAttribute);
					}
				}
			}

			// Text comes only after every attribute, because an XmlWriter can't add attributes
			// once element content has started.
			if(!fieldIsPlaceholder) { this.WriteStringIfNotNullOrEmpty(value); }

			WriteEndElement(); // FieldTag
		} // Write(fieldInfo)

		/// <summary>
		/// Builds a helper writer over the given output that shares this writer's services, caches,
		/// rep-name and base-field switches and XML names.
		/// </summary>
		private ResultSetXmlWriter CreateResultSetXmlWriter(XmlWriter xmlWriter) {
			return new ResultSetXmlWriter(xmlWriter, new ResultSetXmlWriterSettings() {
				Services = Services,
				CatalogsCache = CatalogsCache,
				RepsCache = RepsCache,
				EmitRepNames = Settings.EmitRepNames,
				EmitBaseFieldIds = Settings.EmitBaseFieldIds,
				EmitOnlyBaseFields = Settings.EmitOnlyBaseFields,
				XmlNames = Settings.XmlNames
			} );
		}
		#endregion

		#endregion
	} // class ExpandViewXmlWriter
} // namespace update.Crm.Xml
