#region Using Directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;

using update.Web.Contracts.Offline;

#endregion

// ReSharper disable once CheckNamespace
namespace update.Launcher.Contracts.Web
{
    /// <summary>
    /// Typed client for the update server.
    /// </summary>
    public interface IWebApi
    {
        /// <summary>
        /// Null when no station number was given to IWebApiFactory.CreateWebApi.
        /// </summary>
        int? ClientStationNumber { get; }

        /// <summary>
        /// Authenticates with the stored settings; TryAuthenticateAsync takes an explicit request.
        /// </summary>
        Task<TryAuthenticateResult> AuthenticateAsync(CancellationToken cancellationToken);

        Task<TryAuthenticateResult> TryAuthenticateAsync(
            TryAuthenticateRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Comprueba si una versión del cliente es más moderna que la actual instalada.
        /// </summary>
        /// <returns>
        /// Una tarea con el resultado de la comprobación.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Web service call.")]
        Task<GetVersionResult> GetVersionAsync(GetVersionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Comprueba si una versión del cliente es más moderna que la actual instalada.
        /// </summary>
        /// <returns>
        /// Una tarea con el resultado de la comprobación.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "Web service call.")]
        Task<GetVersionResult> GetOfflineVersionAsync(
            GetVersionRequest request, CancellationToken cancellationToken, string clientUrl);

        /// <summary>
        /// The bool is the server's answer to the request to start exporting the configuration.
        /// </summary>
        Task<bool> ConfigurationInitializeExportAsync(
            ConfigurationInitializeExportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Crea una lista con los ficheros disponibles en el directorio indicado con la máscara determinada.
        /// </summary>
        /// <returns>
        /// Una tarea con el resultado de la operación.
        /// </returns>
        Task<IList<BrowsedFile>> BrowseFilesAsync(BrowseFilesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Descarga un parche en el directorio indicado.
        /// </summary>
        /// <returns>
        /// Una tarea sin resultado asociado.
        /// </returns>
        Task DownloadFileAsync(
            DownloadFileRequest request, string localFileName, CancellationToken cancellationToken,
            IProgress<FileDownloadProgress> progress);

        /// <summary>
        /// Confirms to the server that a file was downloaded; call only after DownloadFileAsync has
        /// finished.
        /// </summary>
        Task DownloadFileAcknowledgeAsync(DownloadFileAcknowledgeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// Determina si hay un cliente sincronizando o no.
        /// </summary>
        /// <returns>
        /// Una tarea con el resultado de la comprobación.
        /// </returns>
        Task<bool> IsSyncRunningAsync(IsSyncRunningRequest request, CancellationToken cancellationToken);
    }
}
