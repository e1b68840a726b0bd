/*
 * One filter entry for an info area, with a filter name, a statement and a visibility flag that
 * defaults to true.
 */
namespace update.Crm.Contracts.Services
{
    using System;
    using System.Globalization;

    public class FilterSetItem
    {
        public FilterSetItem()
        {
            this.Visible = true;
        }
        
        public FilterSetItem(string infoAreaId)
            : this()
        {
            // Only this constructor checks the id; the parameterless one leaves InfoAreaId null.
            if (string.IsNullOrEmpty(infoAreaId))
            {
                throw new ArgumentException("Argument 'infoAreaId' must not be null or empty.", "infoAreaId");
            }

            this.InfoAreaId = infoAreaId;
        }

        public string InfoAreaId { get; set; }
        public string FilterName { get; set; }
        public bool Visible { get; set; }
        public string FilterStatement { get; set; }
        
        public override string ToString()
        {
            // Joins info area and filter name with a dot, so X and Y give "X.Y"; a null part
            // prints as empty.
            return string.Format(CultureInfo.CurrentCulture, "{0}.{1}", this.InfoAreaId, this.FilterName);
        }
    }
}
