#region Using Directives

using System;

#endregion

namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// One patch entry in a manifest. Most members can be set, because plug-ins fill them in as the
    /// patch moves through download and apply.
    /// </summary>
    public interface IPatch
    {
        /// <summary>
        /// El path a un fichero descargado.
        /// Esta propiedad se actualiza tras completarse con éxito la tarea de descarga.
        /// </summary>
        string FilePath { get; set; }

        /// <summary>
        /// El tipo de parche.
        /// </summary>
        string FileType { get; set; }

        /// <summary>
        /// La longitud del fichero.
        /// </summary>
        long FileLength { get; set; }

        /// <summary>
        /// Read-only; set when the patch is created.
        /// </summary>
        string Owner { get; }

        /// <summary>
        /// Indica la hora en la que se ha realizado la última modificación al fichero según el origen de parches.
        /// </summary>
        DateTime LastWriteTime { get; set; }

        /// <summary>
        /// El identificador de este parche.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// El checksum en base 64 - como string - del fichero.
        /// </summary>
        string Checksum { get; set; }

        /// <summary>
        /// Si el checksum ha sido calculado encima del fichero descargado.
        /// </summary>
        bool ChecksumFromFile { get; set; }

        /// <summary>
        /// Free-text status; nothing in this interface limits its values.
        /// </summary>
        string DownloadStatus { get; set; }

        string ApplyStatus { get; set; }

        /// <summary>
        /// Set when applying the patch needs a restart afterwards.
        /// </summary>
        bool RequiresRestart { get; set; }
    }
}
