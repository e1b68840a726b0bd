/*
 * Reads and writes the CRM data kept in CustomState: a FieldCustomState on properties and the info
 * area id string on types.
 */
#region Using Directives

using System;
using System.Data.Services.Providers;

#endregion

namespace update.Crm.WebServices.OData
{
    internal static class ODataResourcePropertyExtensions
    {
        /// <summary>
        /// Returns -1 when the property has no FieldCustomState, as with the RecordId key.
        /// </summary>
        public static int GetFieldId(this ResourceProperty resourceProperty)
        {
            var customState = resourceProperty.CustomState as FieldCustomState;

            return customState != null ? customState.FieldId : -1;
        }

        /// <summary>
        /// Null when CustomState is not a string.
        /// </summary>
        public static string GetInfoAreaId(this ResourceType resourceType)
        {
            return resourceType.CustomState as string;
        }

        public static ResourceAssociationSet GetAssociationSet(this ResourceProperty resourceProperty)
        {
            var customState = resourceProperty.CustomState as FieldCustomState;

            return customState != null ? customState.AssociationSet : null;
        }

        /// <summary>
        /// True only after SetAssociationSet has stored a non-null set, i.e. for the navigation
        /// properties built by CreateAssociations.
        /// </summary>
        public static bool IsLinkField(this ResourceProperty resourceProperty)
        {
            var customState = resourceProperty.CustomState as FieldCustomState;

            return (customState != null) && (customState.AssociationSet != null);
        }

        /// <summary>
        /// Both setters require a FieldCustomState; properties without one, such as the key, throw
        /// InvalidOperationException.
        /// </summary>
        public static void SetAssociationSet(this ResourceProperty resourceProperty, ResourceAssociationSet associationSet)
        {
            var customState = resourceProperty.CustomState as FieldCustomState;

            if (customState == null)
            {
                throw new InvalidOperationException("This resource property is not a field.");
            }

            customState.AssociationSet = associationSet;
        }

        public static void SetFieldId(this ResourceProperty resourceProperty, int fieldId)
        {
            var customState = resourceProperty.CustomState as FieldCustomState;

            if (customState == null)
            {
                throw new InvalidOperationException("This resource property is not a field.");
            }

            customState.FieldId = fieldId;
        }

        /// <summary>
        /// Matches by name only, and returns false for null.
        /// </summary>
        public static bool IsRecordId(this ResourceProperty resourceProperty)
        {
            return (resourceProperty != null) && (resourceProperty.Name == "RecordId");
        }
    }
}
