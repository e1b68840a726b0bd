using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;

namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// Exception that denotes a fatal error during patching.
    /// </summary>
    [Serializable]
    public class FatalPatchException : BusinessLogicException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FatalPatchException"/> class.
        /// </summary>
        public FatalPatchException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalPatchException"/> class
        /// with a message.
        /// </summary>
        [PublicAPI]
        public FatalPatchException([NotNull] string message)
            : base(ErrorUids.Default.Unspecified, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalPatchException"/> class
        /// with a message and inner exception.
        /// </summary>
        [PublicAPI]
        public FatalPatchException([NotNull] string message, [CanBeNull] Exception innerException)
            : base(ErrorUids.Default.Unspecified, message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalPatchException"/> class
        /// with an error id and a message.
        /// </summary>
        [PublicAPI]
        public FatalPatchException([NotNull] ErrorUid errorUid, [NotNull] string message)
            : base(errorUid, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalPatchException"/> class
        /// with a message and inner exception.
        /// </summary>
        [PublicAPI]
        public FatalPatchException([NotNull] ErrorUid errorUid, [NotNull] string message,
            [CanBeNull] Exception innerException)
            : base(errorUid, message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FatalPatchException"/> class with serialized data.
        /// </summary>
        protected FatalPatchException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
