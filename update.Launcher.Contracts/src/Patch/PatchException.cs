using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;

namespace update.Launcher.Contracts.Patch
{
    /// <summary>
    /// Exception that denotes an exceptional error during patching.
    /// </summary>
    [Serializable]
    public class PatchException : BusinessLogicException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PatchException"/> class.
        /// </summary>
        public PatchException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchException"/> class
        /// with a message.
        /// </summary>
        [PublicAPI]
        [Obsolete("Use a constructor with ErrorUid and message parameters instead.")]
        public PatchException([NotNull] string message)
            : base(ErrorUids.Default.Unspecified, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchException"/> class
        /// with a message and inner exception.
        /// </summary>
        [PublicAPI]
        [Obsolete("Use a constructor with ErrorUid and message parameters instead.")]
        public PatchException([NotNull] string message, [CanBeNull] Exception innerException)
            : base(ErrorUids.Default.Unspecified, message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchException"/> class
        /// with an error id and a message.
        /// </summary>
        [PublicAPI]
        public PatchException([NotNull] ErrorUid errorUid, [NotNull] string message)
            : base(errorUid, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchException"/> class
        /// with a message and inner exception.
        /// </summary>
        [PublicAPI]
        public PatchException([NotNull] ErrorUid errorUid, [NotNull] string message,
            [CanBeNull] Exception innerException)
            : base(errorUid, message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PatchException"/> class with serialized data.
        /// </summary>
        protected PatchException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}
