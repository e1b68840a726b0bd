#region Using Directives

using System.Threading;
using System.Threading.Tasks;

using update.Launcher.Contracts.Patch;

#endregion

namespace update.Launcher.Contracts
{
    /// <summary>
    /// Applies a downloaded patch to a destination folder.
    /// </summary>
    public interface IPatchApplier
    {
        /// <summary>
        /// Cancellation goes through the token; an aborted apply maps to
        /// ErrorUids.Patch.ApplyAborted.
        /// </summary>
        Task ApplyAsync(IPatch patch, string destinationPath, CancellationToken cancellationToken);

        /// <summary>
        /// Esta operación copia un fichero genérico a su destino, y/o la realiza acciones pertinentes al custom action.
        /// </summary>
        /// <returns>
        /// Una tarea con el resultado - Path del fichero copiado.
        /// </returns>
        Task<string> CopyFileAsync(IPatch patch, string destinationPath, CancellationToken cancellationToken);
    }
}
