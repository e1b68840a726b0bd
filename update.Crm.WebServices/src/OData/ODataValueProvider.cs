/*
 * Reads values from query results for properties of the OData model, handling direct field values
 * apart from navigation properties.
 */
#region Using Directives

using System;
using System.Data.Services.Providers;
using System.Xml;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Extensions;

#endregion

namespace update.Crm.WebServices.OData
{
    internal static class ODataValueProvider
    {
        /// <summary>
        /// Works like DataServiceQueryProvider.GetValue, but returns null for navigation properties
        /// instead of reading their link field; TimeSpan values become XML duration text.
        /// </summary>
        public static object GetValue(object target, ResourceProperty resourceProperty)
        {
            var businessObject = (IBusinessObject)target;

            if (resourceProperty.Name == "RecordId")
            {
                return businessObject.Uid.RecordId.ToInt64();
            }

            if (resourceProperty.GetAssociationSet() != null)
            {
                return null;
            }

            var fieldId = resourceProperty.GetFieldId();
            var value = businessObject.GetObject(fieldId);

            if (value is TimeSpan)
            {
                return XmlConvert.ToString((TimeSpan)value);
            }

            return value;
        }

        /// <summary>
        /// The target must be a TaggedBusinessObject built by ODataQueryProvider. For navigation
        /// properties this returns the column named by alias from the row kept in the tag, or null
        /// when the result set has no such column; for other properties it returns null.
        /// </summary>
        public static object GetLinkedValue(object target, ResourceProperty resourceProperty, string alias)
        {
            var businessObject = (TaggedBusinessObject<BusinessObjectTag>)target;

            if (resourceProperty.Name == "RecordId")
            {
                return businessObject.Uid.RecordId.ToInt64();
            }

            if (resourceProperty.GetAssociationSet() == null)
            {
                return null;
            }

            var index = businessObject.Tag.ResultSet.Columns.ToColumnIndex(alias);

            if (index < 0)
            {
                return null;
            }

            return businessObject.Tag.Row[index];
        }

        public static bool TypeIs(object target, ResourceType resourceType)
        {
            // Compares the record's info area id with the id stored on the type; a CustomState
            // that is not a string makes the cast throw.
            return ((IBusinessObject)target).InfoArea.InfoAreaId == (string)resourceType.CustomState;
        }
    }
}
