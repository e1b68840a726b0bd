namespace update.Web.Contracts.Offline
{
    /// <summary>
    /// Direction of an offline data exchange.
    /// </summary>
    public enum CommunicationDirection
    {
        /// <summary>
        /// Recibir un fichero de datos.
        /// </summary>
        Import,

        /// <summary>
        /// Enviar por completo la base de datos o un fichero de datos previo.
        /// </summary>
        Export,

        /// <summary>
        /// Utilizado en «CommunicationFileType.None» para que se deba realizar junto al «CommunicationFileType.ConfigurationFile».
        /// </summary>
        ImportExport
    }
}
