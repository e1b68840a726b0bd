using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Text;
using JetBrains.Annotations;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;

namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// Exception that denotes that something "special" has happened during patching.
    /// </summary>
    [Serializable]
    public class PatchWarningException : BusinessLogicException
    {
        /// <summary>
        /// Gets the additional text with more detailed information about the warning.
        /// </summary>
        [PublicAPI]
        public string MoreDetails { get; private set; }

        /// <summary>
        /// Localized form of MoreDetails; when it is not blank, ToString prefers it over
        /// MoreDetails.
        /// </summary>
        [PublicAPI]
        public string LocalizedMoreDetails { get; set; }

        /// <summary>
        /// Gets the title of the warning dialog.
        /// </summary>
        /// <remarks>
        /// This may be localized, please use <see cref="LocalizedTitle"/> if that is that case.
        /// </remarks>
        [PublicAPI]
        public string Title { get; private set; }

        /// <summary>
        /// Gets the localized title of the warning dialog.
        /// </summary>
        [PublicAPI]
        public string LocalizedTitle { get; set; }

        /// <summary>
        /// Parameterless form, with MoreDetails and Title left null.
        /// </summary>
        public PatchWarningException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchWarningException"/> class without a message.
        /// </summary>
        [PublicAPI]
        [Obsolete("Use a constructor with ErrorUid, message, moreDetails and title parameters instead.")]
        public PatchWarningException([NotNull] string message)
            : this(ErrorUids.Default.Unspecified, message, null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchWarningException"/>
        /// class with a message and inner exception.
        /// </summary>
        [PublicAPI]
        [Obsolete("Use a constructor with ErrorUid, message, moreDetails and title parameters instead.")]
        public PatchWarningException([NotNull] string message, [CanBeNull] Exception innerException)
            : this(ErrorUids.Default.Unspecified, message, null, null, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchWarningException"/>
        /// class with a message, details and title.
        /// </summary>
        [PublicAPI]
        public PatchWarningException(
            [NotNull] ErrorUid errorUid, 
            [NotNull] string message,
            [CanBeNull] string moreDetails,
            [CanBeNull] string title)
            : base(errorUid, message)
        {
            // Either may be null; ToString leaves out any part that is blank.
            MoreDetails = moreDetails;
            Title = title;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchWarningException"/>
        /// class with a message and inner exception.
        /// </summary>
        [PublicAPI]
        public PatchWarningException(
            [NotNull] ErrorUid errorUid, 
            [NotNull] string message,
            [CanBeNull] string moreDetails,
            [CanBeNull] string title,
            [CanBeNull] Exception innerException)
            : base(errorUid, message, innerException)
        {
            MoreDetails = moreDetails;
            Title = title;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchWarningException"/> class with serialized data.
        /// </summary>
        protected PatchWarningException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
            // Reads the same keys that GetObjectData writes, so renaming a key on one side breaks
            // deserialization of stored or remote copies.
            MoreDetails = (string) serializationInfo.GetValue("MoreDetails", typeof (string));
            Title = (string) serializationInfo.GetValue("Title", typeof(string));
        }

        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // NOTE: Must call this to serialize standard properties handled by Exception.
            base.GetObjectData(info, context);

            // Only MoreDetails and Title are written; LocalizedTitle and LocalizedMoreDetails are
            // not, so they are null after a round trip.
            info.AddValue("MoreDetails", MoreDetails);
            info.AddValue("Title", Title);
        }

        /// <summary>
        /// Gets a string representation of this exception object.
        /// </summary>
        public override string ToString()
        {
            // Each localized value wins only when it is not blank; otherwise the neutral value is
            // used.
            var title = String.IsNullOrWhiteSpace(LocalizedTitle) ? Title : LocalizedTitle;
            var message = String.IsNullOrWhiteSpace(LocalizedMessage) ? Message : LocalizedMessage;
            var moreDetails = String.IsNullOrWhiteSpace(LocalizedMoreDetails) ? MoreDetails : LocalizedMoreDetails;

            var result = new StringBuilder();
            // The error id always heads the text, even when every other part is blank.
            result.AppendLine(String.Format("({0}):", ErrorUid));
            if (!String.IsNullOrWhiteSpace(title))
            {
                result.AppendLine(title);
            }
            if (!String.IsNullOrWhiteSpace(message))
            {
                result.AppendLine(message);
            }
            if (!String.IsNullOrWhiteSpace(moreDetails))
            {
                result.AppendLine(String.Format(CultureInfo.InvariantCulture,
                    "Details: {0}", moreDetails));
            }
            // The stack trace is always appended last, with no trailing line break.
            result.AppendFormat("Stack-trace: {0}", GetTypeAndStackTrace());
            return result.ToString();
        }
    }
}
