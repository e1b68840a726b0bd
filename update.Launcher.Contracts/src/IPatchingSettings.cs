#region Using Directives

using System.Collections.Generic;

#endregion

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Per-plug-in settings for running patches. Several members take repair, so normal and repair
    /// runs can be configured differently.
    /// </summary>
    public interface IPatchingSettings
    {
        /// <summary>
        /// Filtro para el nombre de fichero de los parches, sólo procesa los ficheros que coincidan con el filtro.
        /// </summary>
        string FileNameFilter { get; }

        /// <summary>
        /// Filtro para el parte DNS del nombre del certificado, sólo instala los certificados que coincidan con el filtro.
        /// </summary>
        string CertificateDnsNameFilter { get; }

        /// <summary>
        /// Indica la forma en que se debe capturar la salida a la consola durante la ejecución de un parche exe.
        /// </summary>
        /// <param name="repair">
        /// Indica si nos encontramos en proceso reparación.
        /// </param>
        /// <returns><c>True</c> si se desea capturar la salida, <c>false</c> en caso contrario.</returns>
        bool LogProcessOutput(bool repair);

        /// <summary>
        /// Consulta un parámetro previamente configurado.
        /// </summary>
        /// <param name="repair">
        /// Indica si nos encontramos en proceso reparación.
        /// </param>
        string Parameter(bool repair);
        
        /// <summary>
        /// Interpreta el código de salida de un sistema externo.
        /// </summary>
        /// <param name="repair">
        /// Indica si nos encontramos en proceso reparación.
        /// </param>
        int[] ExitCodes(bool repair);

        /// <summary>
        /// Extra arguments for the patch process, chosen by repair the same way as Parameter and
        /// ExitCodes.
        /// </summary>
        IList<ExecutionArgument> Arguments(bool repair);
    }
}
