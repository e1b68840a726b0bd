using System;
using System.Runtime.Serialization;

namespace update.Lib.Contracts.Exceptions {
    /// <summary>
    /// Indicates that an operation was not authorized.
    /// </summary>
    [Serializable]
    public class AccessDeniedException : BusinessLogicException {
        /// <summary>
        /// Issues a new <see cref="AccessDeniedException"/>.
        /// </summary>
        public AccessDeniedException()
            : base(ErrorUids.Default.AccessDenied) {
        }
        /// <summary>
        /// Issues a new <see cref="AccessDeniedException"/>.
        /// </summary>
        /// <param name="errorMessage">Error message.</param>
        public AccessDeniedException(string errorMessage)
            : base(ErrorUids.Default.AccessDenied, errorMessage) {
        }
        /// <summary>
        /// Issues a new <see cref="AccessDeniedException"/>.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        /// <param name="errorMessage">Error message.</param>
        public AccessDeniedException(ErrorUid errorUid, string errorMessage)
            : base(errorUid, errorMessage) {
        }
        /// <summary>
        /// Issues a new <see cref="AccessDeniedException"/>.
        /// </summary>
        public AccessDeniedException(string errorMessage, Exception innerException)
            : base(ErrorUids.Default.AccessDenied, errorMessage, innerException) {
        }
        /// <summary>
        /// Issues a new <see cref="AccessDeniedException"/>.
        /// </summary>
        public AccessDeniedException(ErrorUid errorUid, string errorMessage, Exception ex)
            : base(errorUid, errorMessage, ex) {
        }
        /// <summary>
        /// Initializes a new <see cref="AccessDeniedException"/> instance.
        /// </summary>
        /// <param name="serializationInfo">The (de-)serialization information.</param>
        /// <param name="streamingContext">The streaming context.</param>
        protected AccessDeniedException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {
        }
    }
}
