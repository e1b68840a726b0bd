/*
 * Progress states for a backup or restore operation, each with display text in its Description
 * attribute. Values are numbered explicitly from 0 to 8, so reordering the members keeps their
 * integers.
 */
using System.ComponentModel;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    public enum BackupOperationStatus
    {
        [Description("Waiting")]
        Waiting = 0,

        [Description("Backing up")] 
        BackingUp = 1,

        [Description("Restoring")] 
        Restoring = 2,

        [Description("Encrypting backup file")] 
        Encrypting = 3,

        [Description("Decrypting backup file")] 
        Decrypting = 4,

        [Description("Uploading to storage")] 
        Uploading = 5,

        [Description("Downloading from storage")] 
        Downloading = 6,

        [Description("Done")] 
        Done = 7,

        [Description("Error")] 
        Error = 8
    }
}
