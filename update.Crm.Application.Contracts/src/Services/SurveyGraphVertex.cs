/*
 * A survey graph vertex with a type string, text, and mandatory and default flags.
 */
namespace update.Crm.Contracts.Services
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    public class SurveyGraphVertex
    {
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type { get; set; }
        public string Text { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsDefault { get; set; }

        public override string ToString()
        {
            // Formats only Type and Text under the current culture; the two flags are left out.
            return string.Format(CultureInfo.CurrentCulture, "Type: {0}, Text: {1}", this.Type, this.Text);
        }
    }
}
