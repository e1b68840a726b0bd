using System.ComponentModel;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    public enum BackupStorageType
    {
        /// <summary>
        /// Store backups in Belnevo cloud
        /// </summary>
        [Description("Belnevo Cloud")]
        BelnevoCloud = 0,

        /// <summary>
        /// Store backups locally in some folder
        /// </summary>
        [Description("Folder")]
        Folder = 1,

        /// <summary>
        /// Store backups in AWS S3
        /// </summary>
        [Description("AWS S3")]
        Aws = 2,

        /// <summary>
        /// Numeric values are stored in settings, so new storage types go at the end.
        /// </summary>
        [Description("Hot swap")]
        HotSwap = 3
    }
}
