/*
 * Ident field whose value is a boolean, built either directly or from an XML node's fieldId and
 * value/code attributes. It keeps the bool in _value beside the base FieldValue string. Filtering,
 * storing and reading all map _value through the type converter's BooleanTrue or BooleanFalse and
 * turn that into a string, so the text they use can differ from the "True"/"False" kept in
 * FieldValue.
 */
using System;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core;
using update.Crm.Core.Contracts;
using update.Crm.Filters;
using update.Crm.Schema.Static;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.IO;

namespace update.Crm.Schema.Virtual
{
    /// <summary>
    /// Ident field with a boolean value; the value used for filtering and storage comes from the
    /// session's type converter, not from bool.ToString.
    /// </summary>
    internal sealed class IdentBooleanField : IdentField
    {
        private readonly bool _value;

        internal IdentBooleanField(string infoAreaId, int fieldId, bool value)
            : base(infoAreaId, fieldId, value.ToString())
        {
            _value = value;
        }

        /// <summary>
        /// Attributes other than fieldId, value and code are ignored; with no value or code
        /// attribute, _value keeps the default false.
        /// </summary>
        internal IdentBooleanField(string infoAreaId, XmlNode node)
            : base(infoAreaId)
        {
            Assumes.NotNull(node.Attributes);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    case "fieldId":
                        FieldId = XmlConvert.ToInt32(attribute.Value);
                        break;
                    // "value" and "code" are accepted alike; an unparsable value throws a
                    // FormatException from XmlConvert.
                    case "value":
                    case "code":
                        FieldValue = XmlConvert.ToBoolean(attribute.Value).ToString();
                        _value = XmlConvert.ToBoolean(attribute.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Builds an equality filter on FieldId; the services must provide an ITypeConverter.
        /// </summary>
        public override IFilterNode CreateFilter(IServiceLocator services)
        {
            var converter = services.Get<ITypeConverter>();
            var filterValue = (_value ? converter.BooleanTrue : converter.BooleanFalse).ToString();
            return Filter.Equals(FieldId, filterValue);
        }

        /// <summary>
        /// Takes the converter from the business object's session rather than from a service
        /// locator, but maps the value the same way as CreateFilter and GetValue.
        /// </summary>
        public override void SetValue(IBusinessObject bo)
        {
            bo.Set(FieldId, (_value ? bo.Session.TypeConverter.BooleanTrue : bo.Session.TypeConverter.BooleanFalse).ToString());
        }

        /// <summary>
        /// Returns the same converter text that CreateFilter compares against, so a value read here
        /// matches the field's filter.
        /// </summary>
        public override string GetValue(IServiceLocator services, CatalogValueType catalogValueType)
        {
            var converter = services.Get<ITypeConverter>();
            return (_value ? converter.BooleanTrue : converter.BooleanFalse).ToString();
        }
    }
}
