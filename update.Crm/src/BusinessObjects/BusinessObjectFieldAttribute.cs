using System;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Allowed only on properties, so tagging a field, method or class with this attribute fails to
    /// compile.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class BusinessObjectFieldAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BusinessObjectFieldAttribute" /> class.
        /// </summary>
        /// <param name="fieldName">Name of the field.</param>
        public BusinessObjectFieldAttribute(string fieldName)
        {
            // Stored as given, with no check, so null or empty names pass through.
            FieldName = fieldName;
        }

        /// <summary>Gets the name of the field.</summary>
        /// <value>The name of the field.</value>
        public string FieldName { get; private set; }
    }
}
