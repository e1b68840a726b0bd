/*
 * Exception with the same shape as InvalidLoginException, including its Default.InvalidLogin
 * default uid. Callers that must tell the two apart have to check the exception type or pass a
 * distinct uid.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class PasswordException : CrmBaseException
    {
        public PasswordException() : base(Core.Contracts.ErrorUids.Default.InvalidLogin) { }
        public PasswordException(string errorMessage) : base(Core.Contracts.ErrorUids.Default.InvalidLogin, errorMessage) { }
        /// <summary>
        /// The given uid replaces the InvalidLogin default, and the message is passed on unchanged.
        /// </summary>
        public PasswordException(ErrorUid errorUid, string errorMessage) : base(errorUid, errorMessage) { }
        public PasswordException(string errorMessage, Exception ex) : base(Core.Contracts.ErrorUids.Default.InvalidLogin, errorMessage, ex) { }
        public PasswordException(ErrorUid errorUid, string errorMessage, Exception ex) : base(errorUid, errorMessage, ex) { }
        protected PasswordException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
