using System.Collections.Generic;
using System.Linq;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    public static class FieldInfoExtensions
    {
        /// <summary>
        /// Enumerates the attributes stored in the <paramref name="fieldInfo"/>
        /// </summary>
        /// <param name="fieldInfo">the fieldInfo object whose attributes should be enumerated</param>
        /// <param name="editMode">the <see cref="EditModes"/> to be applied as a filter</param>
        /// <returns>an enumerable collection of <see cref="FieldAttribute">FieldAttributes</see></returns>
        /// <remarks>This method is simply an abbreviation for writing simple enumeration statements</remarks>
        public static IEnumerable<FieldAttribute> GetFieldAttributes(this FieldInfo fieldInfo, EditModes editMode)
        {
            if (fieldInfo.Attributes == null)
                yield break;

            // ReSharper disable once ArgumentsStyleLiteral
            foreach (FieldAttribute attribute in fieldInfo.Attributes.Where(
                attribute => (editMode & attribute.EditMode) > 0))
            {
                yield return attribute;
            }
        }

        public static FieldAttribute GetAttribute(this FieldInfo fieldInfo, FieldAttributeId attributeId)
        {
            if (fieldInfo == null)
                return null;

            var attributes = fieldInfo.Attributes;
            if (attributes == null)
                return null;

            // Returns the first attribute with this id; any later duplicates are ignored.
            for (int attributeIndex = 0; attributeIndex < attributes.Length; attributeIndex++)
            {
                var attribute = attributes[attributeIndex];
                if (attribute.AttributeId == attributeId)
                    return attribute;
            }

            return null;
        }

        public static bool HasAttribute(this FieldInfo fieldInfo, FieldAttributeId attributeId)
        {
            return GetAttribute(fieldInfo, attributeId) != null;
        }

        public static string GetAttributeValueOrDefault(this FieldInfo fieldInfo, FieldAttributeId attributeId)
        {
            if (fieldInfo == null || fieldInfo.Attributes == null)
                return null;

            FieldAttribute fieldAttribute = fieldInfo.Attributes.FirstOrDefault(a => a.AttributeId == attributeId);

            // A present attribute with null AdditionalInfo and a missing attribute both give null,
            // so callers cannot tell them apart.
            return fieldAttribute == null ? null : fieldAttribute.AdditionalInfo;
        }
    }
}
