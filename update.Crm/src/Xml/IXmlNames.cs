/*
 * Supplies the element and attribute names used for table, field, catalogue and variable data in
 * XML, so code looks names up through an IXmlNames instance rather than fixing the strings itself.
 * Members ending in Tag name elements and members ending in Attribute name attributes.
 * FieldXmlElementNameOption lists the ways a field element's name can be chosen.
 */
using System.Diagnostics.CodeAnalysis;

namespace update.Crm.Xml
{
    public interface IXmlNames
    {
        string TablesTag { get; }

        string TableTag { get; }

        string FieldsTag { get; }

        string FieldTag { get; }

        string FieldLinkTag { get; }

        string FieldRefTag { get; }

        string CataloguesTag { get; }

        string CatalogueTag { get; }

        string TableShortAttribute { get; }

        string PrefixAttribute { get; }

        string FieldPlaceholderAttribute { get; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Rec", Justification = "Property should be named like the XML property.")]
        string RecIdAttribute { get; }

        string TableNameAttribute { get; }

        string FieldNoAttribute { get; }

        string FidAttribute { get; }

        string FieldNameAttribute { get; }

        string FieldLengthAttribute { get; }

        string FieldTypeAttribute { get; }

        string CatNoAttribute { get; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Val", Justification = "Property should be named like the XML property.")]
        string CatValAttribute { get; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Val", Justification = "Property should be named like the XML property.")]
        string ParCatValAttribute { get; }

        string ExtKeyAttribute { get; }

        string FieldLabelAttribute { get; }

        string FieldMandatoryAttribute { get; }

        string TableLabelAttribute { get; }

        string TenantNoAttribute { get; }

        string ValueAttribute { get; }

        string TypeAttribute { get; }

        string LangIdAttribute { get; }

        /// <summary>
        /// Together with ParCatValAttribute2 below, this gives a second pair of parent catalog
        /// names, separate from ParCatNoAttributeEx and ParCatValAttribute.
        /// </summary>
        string ParCatNoAttribute2 { get; }

        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Val", Justification = "Property should be named like the XML property.")]
        string ParCatValAttribute2 { get; }

        string SortNumberAttribute { get; }

        /// <summary>
        /// This is a separate name from TableShortAttribute, and FidCoreAttribute and
        /// CatNoCoreAttribute below are likewise separate from FidAttribute and CatNoAttribute, so
        /// each is looked up on its own.
        /// </summary>
        string TableCoreAttribute { get; }

        string FidCoreAttribute { get; }

        string FixedCataloguesTag { get; }

        string CatNoCoreAttribute { get; }

        string VariablesTag { get; }

        string VariableTag { get; }

        string VariableNameAttribute { get; }

        /// <summary>
        /// The Ex suffix is kept, and the code-analysis rule against that suffix is silenced for
        /// this member only.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        string ParCatNoAttributeEx { get; }

        /// <summary>
        /// This member and the next two carry neither a Tag nor an Attribute suffix, so their names
        /// do not show whether they name an element or an attribute.
        /// </summary>
        string TableCaption { get; }

        string ParCatExtKey { get; }

        string DisableEscaping { get; }

        string FieldFormatAttribute { get; }
    }

    public enum FieldXmlElementNameOption
    {
        Field,
        EnglishOriginalFieldNames,
        FieldLabels,
        /// <summary>Plain "field" elements in output order, like <see cref="Field"/>.</summary>
        SequentialFieldNames,
    }
}
