/*
 * Login failure exception that defaults to Default.InvalidLogin but offers uid overloads for other
 * errors. PasswordException uses the same default uid, so matching on that uid alone cannot tell
 * the two apart.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class InvalidLoginException : CrmBaseException
    {
        public InvalidLoginException() : base(Core.Contracts.ErrorUids.Default.InvalidLogin) { }
        public InvalidLoginException(string errorMessage) : base(Core.Contracts.ErrorUids.Default.InvalidLogin, errorMessage) { }
        /// <summary>
        /// The uid is used as given, with no check that it belongs to the login group.
        /// </summary>
        public InvalidLoginException(ErrorUid errorUid, string errorMessage) : base(errorUid, errorMessage) { }
        public InvalidLoginException(string errorMessage, Exception ex) : base(Core.Contracts.ErrorUids.Default.InvalidLogin, errorMessage, ex) { }
        public InvalidLoginException(ErrorUid errorUid, string errorMessage, Exception ex) : base(errorUid, errorMessage, ex) { }
        protected InvalidLoginException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
