using System;
using System.Runtime.Serialization;
using update.Lib.Contracts.Exceptions;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// Thrown when a session is used after it expired.
    /// </summary>
    [Serializable]
    public class SessionExpiredException : BusinessLogicException {
        public SessionExpiredException(string message)
            : base(ErrorUids.Default.NotAuthenticated, message) {
        }
        protected SessionExpiredException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }
    }
}
