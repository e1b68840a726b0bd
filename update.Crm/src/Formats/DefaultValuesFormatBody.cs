/*
 * Reads and writes a list of field defaults held in the format body node, which XmlFormatBody
 * resolves from the loaded document. GetValues walks each Field child, takes its id from fid or
 * fnr, and takes its value from a Catalog child's value attribute or from the Value element text.
 * For fields typed "D" it normalizes the text to YYYYMMDD. SetValues discards the node's contents
 * and rebuilds it as a Table element carrying the info area id, followed by one Field per value,
 * shaped by that field's data type in the info area schema. Dates go the opposite way there, from
 * YYYYMMDD to the converter's date string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Xml;
using update.Crm.Contracts.Formats;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;

namespace update.Crm.Formats {
    public class DefaultValuesFormatBody : XmlFormatBody {
        /// <summary>
        /// Returns the short attribute of the first Table child, or null when that element or
        /// attribute is absent.
        /// </summary>
        public string InfoAreaId {
            get {
                XmlAttribute attr = XmlNode.SelectSingleNode("Table/@short") as XmlAttribute;
                return attr == null ? null : attr.Value;
            }
        }

        public IList<FieldAndValue> GetValues(IServiceLocator services) {
            var retval = new List<FieldAndValue>();
            foreach (XmlElement node in XmlNode.SelectNodes("Field")) {
                // fid is preferred and fnr is only consulted when fid is missing; a field with
                // neither fails the assumption on the next line.
                string fieldId = node.GetAttributeValue("fid") ?? node.GetAttributeValue("fnr");
                Assumes.IsFalse(string.IsNullOrEmpty(fieldId));
                var value = new FieldAndValue { FieldId = fieldId.TryParseInt32(-1) };
                // A Catalog child takes precedence: its value attribute must exist, and any Value
                // element text is then ignored.
                var catalogNode = node.SelectSingleNode("Catalog");
                if (catalogNode != null) {
                    value.Value = catalogNode.RequireAttributeValue("value");
                }
                else {
                    var typeAttr = node.Attributes["type"];
                    // A missing Value element yields String.Empty, so such a field is still
                    // returned, with an empty value.
                    string strValue = node.GetElementText("Value", String.Empty);
                    // Only fields marked type "D" with non-empty text get date handling: text
                    // already in the 8-digit YYYYMMDD form passes through unchanged, while any
                    // other text is parsed by the ITypeConverter and stored back as YYYYMMDD.
                    if (typeAttr != null && typeAttr.Value == "D" && !string.IsNullOrEmpty(strValue)) {
                        if (!DateTools.IsYYYYMMDD(strValue)) {
                            var converter = services.Get<ITypeConverter>();
                            DateTime dateTime = converter.ToDateTime(strValue);
                            value.Value = DateTools.ToYYYYMMDD(dateTime);
                        }
                        else {
                            value.Value = strValue;
                        }
                    }
                    else {
                        value.Value = strValue;
                    }
                }
                retval.Add(value);
            }
            return retval;
        }

        public void SetValues(IServiceLocator services, string infoAreaId, IEnumerable<FieldAndValue> values) {
            var parentNode = XmlNode;
            var doc = XmlNode.OwnerDocument;
            // RemoveAll drops the body node's attributes as well as its children, so all previous
            // Field entries are gone before rebuilding.
            parentNode.RemoveAll();
            var tableNode = doc.CreateElement("Table");
            tableNode.SetAttribute("short", infoAreaId);
            parentNode.AppendChild(tableNode);
            IInfoAreaService infoArea = services.GetInfoAreaService(infoAreaId);
            foreach (var value in values) {
                string strValue = value.Value;
                var schema = infoArea.Schema[value.FieldId];
                switch (schema.DataType) {
                    // Catalog-style types keep the value in a Catalog child, together with the
                    // type code and catalog number; GetValues reads back only its value attribute.
                    case FieldDataType.NumericCatalog:
                    case FieldDataType.Selection:
                        var fieldNode = doc.CreateElement("Field");
                        fieldNode.SetAttribute("short", infoAreaId);
                        fieldNode.SetAttribute("fid", XmlConvert.ToString(value.FieldId));
                        var catalogNode = doc.CreateElement("Catalog");
                        // The data type enum value, cast to char, serves as the single-character
                        // type code.
                        catalogNode.SetAttribute("type", ((char)schema.DataType).ToString());
                        catalogNode.SetAttribute("cat", XmlConvert.ToString(schema.CatalogNo));
                        catalogNode.SetAttribute("value", value.Value);
                        fieldNode.AppendChild(catalogNode);
                        parentNode.AppendChild(fieldNode);
                        break;
                    default:
                        // This is the inverse of GetValues: a YYYYMMDD value is turned into the
                        // converter's date string, and any other value is written unchanged.
                        if (schema.DataType == FieldDataType.Date) {
                            if (DateTools.IsYYYYMMDD(strValue)) {
                                DateTime dt = DateTools.FromYYYYMMDD(strValue);
                                strValue = services.Get<ITypeConverter>().ToString(dt, TypeConverterDateStringType.Date);
                            }
                        }
                        fieldNode = doc.CreateElement("Field");
                        fieldNode.SetAttribute("short", infoAreaId);
                        fieldNode.SetAttribute("fid", XmlConvert.ToString(value.FieldId));
                        // The "D" marker makes GetValues apply date normalization when this field
                        // is read back.
                        if (schema.DataType == FieldDataType.Date) {
                            fieldNode.SetAttribute("type", "D");
                        }
                        var valueNode = doc.CreateElement("Value");
                        valueNode.InnerText = strValue;
                        fieldNode.AppendChild(valueNode);
                        parentNode.AppendChild(fieldNode);
                        break;
                }
            }
        }
    }
}
