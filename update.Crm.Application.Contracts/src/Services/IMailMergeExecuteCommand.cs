using System.Collections.Generic;

using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Custom properties available on InfoQuery and OutlookAddIn service for executing a mail-merge
    /// </summary>
    public interface IMailMergeExecuteCommand : ICommand
    {
        /// <summary>
        /// The name of the DocumentGroup that contains the formats
        /// </summary>
        string DocumentGroupName { get;  set; }

        /// <summary>
        /// The number of the Format being executed
        /// </summary>
        string DocumentNo { get;  set; }

        /// <summary>
        /// The exact name of the Format being executed
        /// </summary>
        string FormatName { get;  set; }
        /// <summary>
        /// A list of the RecordUids to execute the mail merge for
        /// </summary>
        IList<RecordUid> Uids { get;  set; }

        /// <summary>
        /// The path that is used (fully qualified) for executing a mail merge.
        /// Used to handle document imports where we need to drop off the files in a specific 
        /// location so the temp directory doesn't get cleaned before we can act upon the contents.
        /// </summary>
        string DocumentPath { get;  set; }

        /// <summary>
        /// The Caption Name value as configured on the table for which you are trying to mail merge.  Optional.
        /// </summary>
        string TableCaptionName { get;  set; }

        /// <summary>
        /// A custom type that holds the results of the executed command
        /// </summary>
        MailMergeExecuteResults Results { get; }

        /// <summary>
        /// Executes this mail merge command
        /// </summary>
        MailMergeExecuteResults Execute();
    }
}
