namespace update.Mobile.Models
{
    /// <summary>
    /// Tells how a URL action argument gets its value: directly by name, or from a fetched record.
    /// </summary>
    public enum UrlActionArgumentType
    {
        /// <summary>
        /// Takes a value by the specified name.
        /// </summary>
        Value,
        
        /// <summary>
        /// Fetches a record from the specified query and takes its value by the specified expression.
        /// </summary>
        Record
    }
}
