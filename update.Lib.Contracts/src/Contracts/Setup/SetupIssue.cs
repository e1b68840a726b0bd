/*
 * Types for reporting setup checks. SetupIssue carries one finding's severity, text and extra
 * detail, and SetupException carries the issues found when a start fails.
 */
using System;
using System.Collections.Generic;
using update.Lib.Contracts.Exceptions;

namespace update.Lib.Contracts.Setup {
    /// <summary>
    /// One finding of a setup check.
    /// </summary>
    [Serializable]
    public class SetupIssue {
        public SetupIssue() {
        }
        public SetupIssue(Severity severity, string text, string additionalInfo) {
            Severity = severity;
            Text = text;
            AdditionalInfo = additionalInfo;
        }
        public Severity Severity { get; set; }
        public string Text { get; set; }
        public string AdditionalInfo { get; set; }
    }

    /// <summary>
    /// A failed start, with the setup issues found.
    /// </summary>
    [Serializable]
    public class SetupException : BusinessLogicException {
        public SetupException(string message, IList<SetupIssue> issues, Exception ex)
            : base(ErrorUids.Default.Setup, message, ex) {
            // A null issue list is replaced by an empty array, so Issues is not null after this
            // constructor; that array is fixed-size, so adding to it throws.
            Issues = issues ?? new SetupIssue[0];
        }
        protected SetupException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) {
        }
        /// <summary>Gets the issues.</summary>
        public IList<SetupIssue> Issues { get; private set; }
    }
}
