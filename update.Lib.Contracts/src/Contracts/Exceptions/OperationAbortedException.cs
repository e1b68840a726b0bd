using System;
using System.Runtime.Serialization;

namespace update.Lib.Contracts.Exceptions {
    /// <summary>
    /// Indicates that an operation was aborted (e.g. import/export).
    /// </summary>
    [Serializable]
    public class OperationAbortedException :  BusinessLogicException {
        /// <summary>
        /// Initializes a new <see cref="OperationAbortedException"/> instance.
        /// </summary>
        public OperationAbortedException()
            : base(ErrorUids.Default.Aborted) {
        }
        /// <summary>
        /// Initializes a new <see cref="OperationAbortedException"/> instance.
        /// </summary>
        /// <param name="errorMessage">Error message.</param>
        public OperationAbortedException(string errorMessage)
            : base(ErrorUids.Default.Aborted, errorMessage) {
        }
        /// <summary>
        /// Initializes a new <see cref="OperationAbortedException"/> instance.
        /// </summary>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="ex">Original exception.</param>
        public OperationAbortedException(string errorMessage, Exception ex)
            : base(ErrorUids.Default.Aborted, errorMessage, ex) {
        }
        /// <summary>
        /// Initializes a new <see cref="OperationAbortedException"/> instance.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        /// <param name="ex">Original exception.</param>
        public OperationAbortedException(ErrorUid errorUid, Exception ex)
            : base(errorUid, ex) {
        }
        /// <summary>
        /// Initializes a new <see cref="OperationAbortedException"/> instance.
        /// </summary>
        /// <param name="errorUid">Error UID.</param>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="ex">Original exception.</param>
        public OperationAbortedException(ErrorUid errorUid, string errorMessage, Exception ex)
            : base(errorUid, errorMessage, ex) {
        }
        /// <summary>
        /// Initializes a new <see cref="OperationAbortedException"/> instance.
        /// </summary>
        /// <param name="serializationInfo">The (de-)serialization information.</param>
        /// <param name="streamingContext">The streaming context.</param>
        protected OperationAbortedException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext) {
        }
    }
}
