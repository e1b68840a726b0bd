namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Represents a documents info area service providing convinient access to documents.
    /// </summary>
    /// <remarks>
    /// In addition to standard info area service interface
    /// the service provides meta information about key fields
    /// which identify particular documets within a the documents info area.
    /// </remarks>
    public interface IDocumentsInfoAreaService : IInfoAreaService
    {
        /// <summary>
        /// Describes the key fields that identify a document within this info area.
        /// </summary>
        DocumentKeySchema KeySchema { get; }
    }
}
