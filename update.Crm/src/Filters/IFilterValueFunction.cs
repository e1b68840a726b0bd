using System.Xml;
using update.Lib.Contracts.Parse;

namespace update.Crm.Filters
{
    /// <summary>
    /// Handles one FilterValueFunction in text and in XML form. Format and Parse should round-trip
    /// a value, and so should ValueToXml and XmlToValue.
    /// </summary>
    public interface IFilterValueFunction
    {
        /// <summary>
        /// Formats the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="field">The field.</param>
        /// <returns>The formatted string.</returns>
        string Format(FieldIdFilterValue value, string field);

        /// <summary>
        /// Parses the specified identifier.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="reader">The token reader.</param>
        /// <returns>The filter value with the parsed data.</returns>
        FieldIdFilterValue Parse(string identifier, ITokenReader reader);

        /// <summary>
        /// Stores the additional properties of the specified value to an XML ("related") format.
        /// </summary>
        /// <param name="value">The field value.</param>
        /// <param name="writer">The writer.</param>
        void ValueToXml(FieldIdFilterValue value, XmlWriter writer);

        /// <summary>
        /// Reads the additional properties of the specified value from an XML node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="value">The value.</param>
        void XmlToValue(XmlNode node, FieldIdFilterValue value);
    }
}
