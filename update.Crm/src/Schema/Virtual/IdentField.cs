/*
 * Holds a plain ident field: a field id and value pair that marks which records of a base info
 * area belong to a virtual info area. The field produces an equality filter, writes its value onto
 * a business object and returns the value for matching rows. It can be read from an XML node.
 * InitializeCatalogFields parses the richer catalog attributes for subclasses and decides which
 * lookup mode they use.
 */
using System;
using System.Globalization;
using System.Xml;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Filters;
using update.Crm.Schema.Static;
using update.Crm.Services;
using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;


namespace update.Crm.Schema.Virtual
{
    internal class IdentField : IIdentField
    {
        #region Construction
        /// <summary>
        /// The comparison operator is always Equal; the field id defaults to -1 when not given.
        /// </summary>
        public IdentField(string baseInfoAreaId, int fieldId = -1, string fieldValue = null)
        {
            InfoAreaId = baseInfoAreaId;
            FieldId = fieldId;
            FieldValue = fieldValue;
            ComparisonOperator = ComparisonOperator.Equal;
        }

        /// <summary>
        /// Only the fieldId and value attributes are read, and others are ignored. A node without
        /// attributes leaves FieldId at 0 and FieldValue null, which Init then rejects.
        /// </summary>
        public IdentField(string baseInfoAreaId, XmlNode node)
        {
            InfoAreaId = baseInfoAreaId;
            ComparisonOperator = ComparisonOperator.Equal;
            XmlAttributeCollection attributes = node.Attributes;
            if (attributes == null)
            {
                return;
            }

            foreach (XmlAttribute attribute in attributes)
            {
                switch (attribute.Name)
                {
                    case "fieldId":
                        // XmlConvert.ToInt32 throws FormatException for non-integer text.
                        FieldId = XmlConvert.ToInt32(attribute.Value);
                        break;
                    case "value":
                        FieldValue = attribute.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Tells catalog subclasses which single piece of data identifies the catalog entry and
        /// must be resolved first.
        /// </summary>
        protected enum InitializationMode
        {
            Code, BaseLang, ExtKey,
        }

        protected void InitializeCatalogFields(XmlNode node,
            ref InitializationMode initializedBy,
            ref int tenantNo,
            ref int code,
            ref string externalKey,
            ref string textInBaseLanguage)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            string identText = null;
            // BaseLang is the default when neither code nor extkey appears.
            initializedBy = InitializationMode.BaseLang;
            Assumes.NotNull(node.Attributes);

            foreach (XmlAttribute attribute in node.Attributes)
            {
                switch (attribute.Name)
                {
                    case "fieldId":
                        FieldId = XmlConvert.ToInt32(attribute.Value);
                        break;
                    case "value":
                        identText = attribute.Value;
                        break;
                    case "tenantNo":
                        tenantNo = XmlConvert.ToInt32(attribute.Value);
                        break;
                    case "code":
                        code = XmlConvert.ToInt32(attribute.Value);
                        // When both code and extkey are present, whichever attribute comes later
                        // in the node decides the mode.
                        initializedBy = InitializationMode.Code;
                        break;
                    case "extkey":
                        externalKey = attribute.Value;
                        initializedBy = InitializationMode.ExtKey;
                        break;
                    default:
                        break;
                }
            }

            // A non-blank value attribute overrides code and extkey. For example, code="3"
            // value="Open" ends in mode BaseLang with text "Open"; the code is stored but not used
            // for lookup.
            if (string.IsNullOrWhiteSpace(identText))
            {
                // Without a value attribute, textInBaseLanguage keeps whatever the caller passed
                // in.
                return;
            }
            initializedBy = InitializationMode.BaseLang;
            textInBaseLanguage = identText;
        }
        #endregion

        #region IIdentField

        public string InfoAreaId { get; set; }

        public string FieldValue { get; set; }

        public int FieldId { get; set; }

        public ComparisonOperator ComparisonOperator { get; set; }

        public virtual IFilterNode CreateFilter(IServiceLocator services)
        {
            // FieldValue is compared as a plain string value with the configured operator.
            return Filter.Compare(Filter.Field(FieldId), ComparisonOperator, Filter.Value(FieldValue));
        }

        public virtual void SetValue(IBusinessObject bo)
        {
            bo.Set(FieldId, FieldValue);
        }

        public virtual string GetValue(IServiceLocator services, CatalogValueType catalogValueType)
        {
            return FieldValue;
        }


        /// <summary>
        /// Plain fields only need validating. An empty value throws here, so invalid definitions
        /// fail when they are initialized rather than later when matching.
        /// </summary>
        public virtual void Init(VirtualInitializer initializer)
        {
            if (string.IsNullOrEmpty(FieldValue))
            {
                throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture,
                                                              "Empty field values are not allowed for virtual datamodel definition - field id {0}.",
                                                              FieldId));
            }
            // Nothing to initialize for a normal ident field
        }
        #endregion
    }
}
