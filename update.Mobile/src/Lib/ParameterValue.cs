using update.Crm.Contracts;

namespace update.Mobile.Lib
{
    /// <summary>
    /// Parameter for template filters.
    /// </summary>
    public class ParameterValue
    {
        /// <summary>
        /// Origin of the value. Normally the field of a business object.
        /// </summary>
        public FieldUid Field { get; set; }
        /// <summary>
        /// Parameter value.
        /// </summary>
        public object Value { get; set; }
    }
}
