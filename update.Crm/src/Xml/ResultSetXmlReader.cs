/*
 * Reads record XML made of tables, table and field elements from a wrapped XmlReader and turns it
 * into business objects, using the tag and attribute names from an IXmlNames set.
 * ReadBusinessObjects walks sibling elements, descends into tables containers and hands each table
 * element to ReadBusinessObject. ReadBusinessObject builds one object from the element's
 * attributes and consumes its field children. Each field value is then given a type by
 * DecodeFieldValue, based on the field's schema data type. All methods share the underlying
 * reader's position: each one consumes whole elements, so the next call starts at the following
 * sibling.
 */
namespace update.Crm.Xml {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using update.Crm.BusinessObjects;
    using update.Crm.Contracts;
    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Schema;
    using update.Crm.Extensions;
    using update.Lib;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Lib.Xml;
    using FieldDataType = update.Crm.Core.Contracts.FieldDataType;
    using update.Lib.ComponentModel;

    /// <summary>
    /// Reader for Xml record.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="Deserializer", Justification="The name 'XmlDeserializer' is perfectly ok.")]
    public class ResultSetXmlReader : XmlWrappingReader {
        private readonly ResultSetXmlReaderSettings _settings;
        private readonly IServiceLocator _services;
        private readonly ITypeConverter _typeConverter;
        private readonly IDatabaseSchema _databaseSchema;
        private readonly IXmlNames _xmlNames;

        public ResultSetXmlReader(XmlReader reader, ResultSetXmlReaderSettings settings) :
            base(reader) {
            // A null settings object gives all defaults, and each null setting falls back to its
            // own library default.
            _settings = settings ?? new ResultSetXmlReaderSettings();
            _services = _settings.Services ?? ServiceManager.BestLocator;
            _typeConverter = _settings.TypeConverter ?? (ITypeConverter)update.Lib.TypeConverter.XmlTypeConverter;
            _xmlNames = _settings.XmlNames ?? (IXmlNames)XmlNamesTools.DefaultNames;
            // The schema is needed only to map core table ids to info area ids when
            // UseBaseFieldIds is set.
            _databaseSchema = _services.Get<IDatabaseSchema>();
        }

        /// <summary>
        /// This is an iterator, so nothing is read until the caller enumerates, and reading
        /// advances only as far as the enumeration goes.
        /// </summary>
        public IEnumerable<IBusinessObject> ReadBusinessObjects() {
            // On a fresh reader, MoveToContent skips the declaration and whitespace so that the
            // first check sees the root element.
            if (ReadState == ReadState.Initial)
                MoveToContent();

            // The loop stops at the first node that is not a start element, usually the parent's
            // end tag, which the caller then consumes.
            while (IsStartElement()) {
                if (LocalName == _xmlNames.TablesTag) {
                    // An empty tables element has no end tag for ReadEndElement to match, so it is
                    // consumed with Skip instead.
                    if (!IsEmptyElement) {
                        ReadStartElement(); //<Tables>
                        // The recursive call handles tables containers nested at any depth.
                        foreach (IBusinessObject bo in ReadBusinessObjects())
                            yield return bo;
                        ReadEndElement(); //</Tables>
                    } else {
                        Skip();
                    }
                } else if (LocalName == _xmlNames.TableTag) {
                    IBusinessObject bo = ReadBusinessObject();
                    if (bo != null)
                        yield return bo;
                } else {
                    // Unknown elements are skipped together with their whole subtree.
                    Skip();
                }
            } //while
        }

		public IBusinessObject ReadBusinessObject() {
			string infoAreaId = null;
			// With UseBaseFieldIds set, the core table attribute is mapped through the schema. If
			// the attribute is missing or the lookup fails, the tableshort attribute is used.
			if (_settings.UseBaseFieldIds) {
				string tableCoreAttribute = GetAttribute(_xmlNames.TableCoreAttribute);
				if (!String.IsNullOrEmpty(tableCoreAttribute))
					_databaseSchema.TryGetInfoAreaId(tableCoreAttribute, out infoAreaId);
			}
			if (String.IsNullOrEmpty(infoAreaId))
				infoAreaId = GetAttribute(_xmlNames.TableShortAttribute);
			Assumes.NotNull(infoAreaId);

			BusinessObject bo = new BusinessObject(_services, infoAreaId);
			string attribute_RecId = GetAttribute(_xmlNames.RecIdAttribute);
			if (!String.IsNullOrEmpty(attribute_RecId))
				bo.RecordId = RecordId.FromString(attribute_RecId);

			// IsEmptyElement must be captured before ReadStartElement moves the reader past the
			// element.
			bool isEmptyElement = IsEmptyElement;
			ReadStartElement(); //<Table>
			if (isEmptyElement)
				return bo;

			while (IsStartElement()) {
				if (LocalName == _xmlNames.FieldTag) {
					// Convert.ToInt32 returns 0 for a null string, so a missing field number
					// attribute gives field 0. Non-numeric text throws FormatException.
					int fieldId = Convert.ToInt32(GetAttribute(_xmlNames.FieldNoAttribute));
					if (_settings.UseBaseFieldIds) {
						string fidCoreAttribute = GetAttribute(_xmlNames.FidCoreAttribute);
						if (!String.IsNullOrEmpty(fidCoreAttribute)) {
							// Only a positive core field id replaces the field number. For
							// example, a core id of 0 keeps the fieldno value.
							int fcore = Convert.ToInt32(fidCoreAttribute);
							if (fcore > 0)
								fieldId = bo.InfoArea.Schema.ToFieldId(fcore);
						}
					}
					// Negative field ids and ids rejected by FieldFilter are skipped whole.
					if (fieldId >= 0 && (_settings.FieldFilter == null || _settings.FieldFilter(bo, fieldId))) {
						string fieldValueString = GetAttribute(_xmlNames.ValueAttribute);
						// A non-empty value attribute wins over element text. It is parsed with
						// the invariant converter, and Skip consumes the element. An empty value
						// attribute falls through to the element content.
						if (!String.IsNullOrEmpty(fieldValueString)) {
							Skip();
							DecodeFieldValue(bo, fieldId, fieldValueString, TypeConverter.InvariantTypeConverter);
						} else {
							fieldValueString = ReadElementContentAsString();
							DecodeFieldValue(bo, fieldId, fieldValueString);
						}
					} else {
						Skip();
					}
				} else {
					Skip();
				}
			} //while
			ReadEndElement(); //</Table>

			return bo;
		}

		/// <summary>
		/// A null typeConverter means the converter from the settings.
		/// </summary>
		protected virtual void DecodeFieldValue(IBusinessObject bo, int fieldId, string value, ITypeConverter typeConverter = null) {
			typeConverter = typeConverter ?? _typeConverter;
			// Null or empty text is stored as it is, without a schema lookup.
			if (String.IsNullOrEmpty(value)) {
				bo.Set(fieldId, value);
				return;
			}

			FieldDataType type = bo.InfoArea.Schema[fieldId].DataType;
			switch (type) {
				case FieldDataType.Bool:
					// Text that cannot be read as a boolean yields false.
					bo.Set(fieldId, typeConverter.ToBoolean(value, false));
					return;
				case FieldDataType.DateTime:
					/* The CRM 7 server output may include a date/time format related to the SQL Server data.
					 * We need to try parse the value first and fall back to just setting the value.
					 */
					try {
						DateTime dateTimeValue = typeConverter.ToDateTime(value);
						// A result equal to DateTime.MinValue leaves the field unset, while
						// unparsable text is stored as the raw string.
						if(dateTimeValue != DateTime.MinValue)
							bo.Set(fieldId, dateTimeValue);
					} catch (FormatException) {
						bo.Set(fieldId, value);
					}
					break;
				case FieldDataType.Time:
					TimeSpan timeValue = typeConverter.ToTime(value);
					bo.Set(fieldId, timeValue);
					return;
				default:
					// Every other data type is stored as the raw string.
					bo.Set(fieldId, value);
					break;
			}
		}
    }
}
