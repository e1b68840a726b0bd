#region Using Directives

using System;

using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Settings;

#endregion

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Launcher settings read from XmlSettings. Raises Changed when they are reloaded.
    /// </summary>
    public interface ISettings
    {
        /// <summary>
        /// El fichero de configuración del launcher.
        /// </summary>
        IXmlSettings XmlSettings { get; }

        /// <summary>
        /// El identificador tumbprint del certificado usado autenticar.
        /// </summary>
        [CanBeNull]
        string AuthenticationCertificateThumbprint { get; }

        /// <summary>
        /// May be null when not configured; check it before building a web API.
        /// </summary>
        [CanBeNull]
        string ServerUrl { get; }

        /// <summary>
        /// May be null.
        /// </summary>
        [CanBeNull]
        string WebBrowserUrl { get; }

        /// <summary>
        /// Source of patches; may be null.
        /// </summary>
        [CanBeNull]
        string PatchUrl { get; }

        /// <summary>
        /// Path to the offline data file; may be null when no file is configured.
        /// </summary>
        [CanBeNull]
        string OfflineFile { get; }

        /// <summary>
        /// El período de tiempo permitido para operaciones de escritura y lectura.
        /// </summary>
        TimeSpan WebRequestReadWriteTimeout { get; }

        /// <summary>
        /// El período de tiempo máximo para realizar una petición Web en general.
        /// </summary>
        TimeSpan WebRequestTimeout { get; }

        /// <summary>
        /// Ruta al fichero de registro raíz.
        /// </summary>
        string LogPath { get; }

        /// <summary>
        /// Ruta al fichero de registro para parches.
        /// </summary>
        string PatchLogPath { get; }

        /// <summary>
        /// Ruta temporal donde se realizan las tareas de parcheo y descarga, además de como punto de intercambio con la caché.
        /// </summary>
        string DownloadPath { get; }

        /// <summary>
        /// El número máximo de intentos para realizar peticiones Web.
        /// </summary>
        int MaxRetries { get; }

        /// <summary>
        /// Unit is not stated here, unlike the TimeSpan timeouts; check the implementation before
        /// changing it.
        /// </summary>
        int UploadDelay { get; }

        /// <summary>
        /// El período de tiempo mínimo que se espera tras realizar una petición errónea, antes de proceder con un nuevo intento.
        /// </summary>
        TimeSpan RetryDelay { get; }

        /// <summary>
        /// Subscribers should re-read any cached values, since every property may change.
        /// </summary>
        event EventHandler Changed;
    }
}
