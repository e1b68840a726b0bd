namespace update.Crm.Data
{
    /// <summary>
    /// Specifies an interface that can be implemented by a provider to allow naming of field expressions.
    /// This interface is used in batch processing only.
    /// </summary>
    public interface INamedField
    {
        /// <summary>
        /// The name given to the field expression.
        /// </summary>
        string FieldName { get; }
    }
}
