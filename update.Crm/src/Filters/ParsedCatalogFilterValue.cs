/*
 * Holds a catalog filter value as a code and a text, linked to a parent value of the same type.
 */
using System;

namespace update.Crm.Filters
{
    public class ParsedCatalogFilterValue
    {

        public String Code { get; set; }
        public String Text { get; set; }

        public ParsedCatalogFilterValue Parent { get; set; }

        /// <summary>
        /// True if either Code or Text is set; an empty string counts as set, and only null counts
        /// as missing.
        /// </summary>
        public bool HasCodeOrText()
        {
            return (Code != null) || (Text != null);
        }
    }
}
