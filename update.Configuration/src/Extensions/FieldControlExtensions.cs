/*
 * Queries a FieldControl (whether it has fields, a panel by id, an attribute by key, a sort
 * field's position) and writes it out as XML. WriteXml first writes the control's own attributes
 * onto an element the caller has already opened. It then writes an optional SortFields element and
 * a Tabs element holding one Tab per panel, each with an optional Caption and Fields. Private
 * overloads write each sort field, field and field attribute. Because attributes come first, the
 * caller must start the enclosing element with no content before calling WriteXml and must end it
 * afterwards; WriteXml closes only the elements it opens itself.
 */
using System;
using System.Linq;
using System.Xml;
using update.Configuration.Contracts;
using update.Lib.Xml;

namespace update.Configuration.Extensions
{
    public static class FieldControlExtensions
    {
        /// <summary>
        /// Only the first panel is inspected, and an empty Fields array still counts as true;
        /// fields in later panels do not affect the result.
        /// </summary>
        public static bool HasFields(this FieldControl fieldControl)
        {
            return fieldControl != null &&
                   fieldControl.Panels != null &&
                   fieldControl.Panels.Length != 0 &&
                   fieldControl.Panels[0].Fields != null;
        }

        /// <summary>
        /// Search for the panel with the specified index in the <see
        /// cref="FieldControl.Panels"/> array.
        /// </summary>
        /// <param name="control">the field control to be searched</param>
        /// <param name="tabIndex">the tab index</param>
        /// <returns>a <see cref="FieldPanel"/> object or null, if no panel with the specified
        /// <paramref name="tabIndex"/> could be found.</returns>
        public static FieldPanel GetTab(this FieldControl control, int tabIndex)
        {
            // Only Panels is null-checked here, so control must not be null; with duplicate Ids
            // the earliest panel is returned.
            if (control.Panels == null)
                return null;

            return control.Panels.FirstOrDefault(t => t.Id == tabIndex);
        }

        /// <summary>
        /// Enumerates the attributes stored in the <paramref name="control"/> fieldControl 
        /// and returns the value for a specific attribute
        /// </summary>
        /// <param name="control">the field control to be searched</param>
        /// <param name="key">the attribute key</param>
        /// <returns>the attribute with the specified <paramref name="key"/> value or null in case
        /// it couldn't be found</returns>
        public static FieldControlAttribute GetControlAttribute(this FieldControl control, string key)
        {
            if (control == null || control.Attributes == null)
                return null;

            // The key is matched with string equality, which is ordinal and case-sensitive; the
            // first matching attribute wins.
            return control.Attributes.FirstOrDefault(attribute => attribute.Key == key);
        }

        /// <summary>
        /// Returns the position in SortFields, or -1 when SortFields is null or nothing matches,
        /// e.g. SortFields [{"FI",-1,2},{"KP",0,5}] with ("KP",0,5) gives 1.
        /// </summary>
        public static int FieldIdToSortIndex(this FieldControl control, string infoAreaId, int linkId, int fieldId)
        {
            if (control.SortFields != null)
            {
                for (int index = 0; index < control.SortFields.Length; index++)
                {
                    SortField sortField = control.SortFields[index];
                    // CompareOrdinal treats two null info area ids as equal, so a null infoAreaId
                    // matches sort fields whose InfoAreaId is null.
                    if (string.CompareOrdinal(sortField.InfoAreaId, infoAreaId) == 0 &&
                        sortField.LinkId == linkId &&
                        sortField.FieldId == fieldId)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        ///     Writes a fieldControl definition that can be used similar to the <see
        ///     cref="System.Xml.Serialization.IXmlSerializable"/> WriteXml method and WCF services.
        /// </summary>
        /// <param name="control">the fieldControl to be written as xml to the <paramref name="writer"/></param>
        /// <param name="writer">an Xml writer</param>
        public static void WriteXml(this FieldControl control, XmlWriter writer)
        {
            // The enum is written by name, while XmlConvert writes UnitId in culture-invariant
            // form.
            writer.WriteAttributeString("ControlName", control.ControlType.ToString());
            writer.WriteAttributeString("UnitId", XmlConvert.ToString(control.UnitId));
            writer.WriteAttributeString("InfoAreaId", control.InfoAreaId);

            // The SortFields element is left out entirely when there are none, rather than written
            // empty.
            if (control.SortFields != null && control.SortFields.Length != 0)
            {
                writer.WriteStartElement("SortFields");
                {
                    foreach (SortField fieldInfo in control.SortFields)
                    {
                        writer.WriteStartElement("SortField");
                        // Only the field id and the sort direction of each sort field are written.
                        WriteXml(writer, fieldInfo);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }

            // Tabs is written even when there are no panels, but Panels must not be null because
            // foreach over a null array throws.
            writer.WriteStartElement("Tabs");
            {
                foreach (FieldPanel panel in control.Panels)
                {
                    // Opens a Tab element that stays open so Fields can be nested inside it; it
                    // must be paired with WriteXmlEndElement below.
                    WriteXmlStartElement(writer, panel);
                    // Only the panel's direct Fields are written here; Children panels are not
                    // traversed.
                    if (panel.Fields != null && panel.Fields.Length != 0)
                    {
                        writer.WriteStartElement("Fields");
                        {
                            foreach (FieldInfo fieldInfo in panel.Fields)
                            {
                                writer.WriteStartElement("Field");
                                WriteXml(writer, fieldInfo);
                                writer.WriteEndElement();
                            }
                        }
                        writer.WriteEndElement();
                    }
                    WriteXmlEndElement(writer);
                }
            }
            writer.WriteEndElement();
        }

        private static void WriteXml(XmlWriter writer, SortField sortField)
        {
            writer.WriteAttributeString("FieldIndex", XmlConvert.ToString(sortField.FieldId));
            // The boolean is mapped to the literal words Ascending or Descending.
            writer.WriteAttributeString("SortDirection", sortField.Ascending ? "Ascending" : "Descending");
        }

        private static void WriteXml(XmlWriter writer, FieldAttribute attribute)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (attribute == null)
            {
                throw new ArgumentNullException("attribute");
            }

            // The id is cast to int so its numeric value is written, not the enum name.
            writer.WriteAttributeString("Id", XmlConvert.ToString((int)attribute.AttributeId));
            // A zero EditMode is omitted, so a reader must treat a missing EditMode as zero.
            if (attribute.EditMode != 0)
            {
                writer.WriteAttributeString("EditMode", XmlConvert.ToString((int)attribute.EditMode));
            }

            writer.WriteStringIfNotNullOrEmpty(attribute.AdditionalInfo);
        }

        private static void WriteXml(XmlWriter writer, FieldInfo fieldInfo)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }

            if (fieldInfo == null)
            {
                throw new ArgumentNullException("fieldInfo");
            }

            writer.WriteAttributeString("Index", XmlConvert.ToString(fieldInfo.FieldId));
            writer.WriteAttributeStringIfNotNull("InfoAreaId", fieldInfo.InfoAreaId);

            // Zero PanelId, zero Width and negative LinkId (e.g. -1) are omitted, so readers must
            // supply those defaults when the attributes are absent.
            if (fieldInfo.PanelId != 0)
                writer.WriteAttributeString("TabNr", XmlConvert.ToString(fieldInfo.PanelId));

            if (fieldInfo.LinkId >= 0)
                writer.WriteAttributeString("LinkId", XmlConvert.ToString(fieldInfo.LinkId));

            if (fieldInfo.Width != 0)
                writer.WriteAttributeString("Width", XmlConvert.ToString(fieldInfo.Width));

            writer.WriteAttributeStringIfNotNullOrEmpty("Function", fieldInfo.Function);
            // GetText returns null for a null TextEntry, so a missing Label or ToolTip simply
            // leaves the attribute out.
            writer.WriteAttributeStringIfNotNullOrEmpty("Label", fieldInfo.Label.GetText());
            writer.WriteAttributeStringIfNotNullOrEmpty("ToolTip", fieldInfo.ToolTip.GetText());

            // FieldAttributes comes after every attribute call because an XmlWriter accepts no
            // further attributes once a child element has been started.
            if (fieldInfo.Attributes != null && fieldInfo.Attributes.Length != 0)
            {
                writer.WriteStartElement("FieldAttributes");
                {
                    foreach (FieldAttribute attribute in fieldInfo.Attributes)
                    {
                        writer.WriteStartElement("FieldAttribute");
                        WriteXml(writer, attribute);
                        writer.WriteEndElement();
                    }
                }
                writer.WriteEndElement();
            }
        }

        private static void WriteXmlStartElement(XmlWriter writer, FieldPanel panel)
        {
            writer.WriteStartElement("Tab");
            // TabIndex and TabType must be written before Caption, since the Caption child element
            // ends the Tab's attribute section.
            writer.WriteAttributeString("TabIndex", System.Xml.XmlConvert.ToString(panel.Id));
            if (!string.IsNullOrEmpty(panel.Type))
                writer.WriteAttributeString("TabType", panel.Type);

            // Label may be null; GetText then yields null and no Caption element is written.
            string text = panel.Label.GetText();

            if (!string.IsNullOrEmpty(text))
                writer.WriteElementString("Caption", text);
        }

        private static void WriteXmlEndElement(XmlWriter writer)
        {
            // Closes the Tab element left open by WriteXmlStartElement.
            writer.WriteEndElement();
        }
    }
}
