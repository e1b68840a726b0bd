namespace update.Crm.Filters
{
    using update.Crm.Contracts.Filters;
    using update.Lib.Contracts.Services;

    /// <summary>
    /// A special limited <see cref="IFilterValue"/> that only holds the id of a field that has been replaced by its value. This class cannot be inherited.
    /// </summary>
    public sealed class RecordIdFieldFilterValue : IFilterValue
    {
        /// <summary>
        /// Gets the one and only <see cref="RecordIdFieldFilterValue"/> instance.
        /// </summary>
        /// <value>The one and only <see cref="RecordIdFieldFilterValue"/> instance.</value>
        public static readonly RecordIdFieldFilterValue Instance = new RecordIdFieldFilterValue();

        /// <summary>
        /// Formats this instance as its corresponding database formula.
        /// </summary>
        /// <returns>A <see cref="System.String"/> containing the formula corresponding to this instance.</returns>
        public override string ToString()
        {
            // This token stands in the filter text for the record's id, which replaced the field's
            // value.
            return "$recId";
        }

        /// <summary>
        /// Prepares the implementing instance.
        /// </summary>
        /// <param name="services">Service provider.</param>
        /// <param name="context">Context of request.</param>
        public void Prepare(IServiceLocator services, IFilterValuePrepareContext context)
        {
        }

        /// <summary>
        /// Creates a deep clone of a <see cref="IFilterValue"/> instance.
        /// </summary>
        /// <returns>A deep clone of another <see cref="IFilterValue"/> instance.</returns>
        public object Clone()
        {
            // Each call returns a new instance rather than Instance, so clones never share a
            // reference with the singleton.
            return new RecordIdFieldFilterValue();
        }
    }
}
