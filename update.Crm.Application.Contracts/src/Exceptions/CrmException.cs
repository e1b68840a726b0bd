/*
 * Serializable CRM exception type whose constructors all forward to CrmBaseException. Overloads
 * without an ErrorUid pass ErrorUids.Default.Unspecified, so every instance carries an error uid.
 * Overloads that take an ErrorUid pass it through unchanged, together with any message and inner
 * exception given.
 */
using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class CrmException : CrmBaseException
    {
        #region Constructors
        public CrmException()
            : base(ErrorUids.Default.Unspecified)
        {
        }

        public CrmException(string errorMessage)
            : base(ErrorUids.Default.Unspecified, errorMessage)
        {
        }

        public CrmException(string errorMessage, Exception innerException)
            : base(ErrorUids.Default.Unspecified, errorMessage, innerException)
        {
        }

        public CrmException(ErrorUid errorUid)
            : base(errorUid)
        {
        }

        public CrmException(ErrorUid errorUid, string errorMessage)
            : base(errorUid, errorMessage)
        {
        }

        public CrmException(ErrorUid errorUid, string errorMessage, Exception ex)
            : base(errorUid, errorMessage, ex)
        {
        }

        public CrmException(ErrorUid errorUid, Exception ex)
            : base(errorUid, ex)
        {
        }

        /// <summary>
        /// Protected deserialization constructor that rebuilds the exception from
        /// SerializationInfo; InterestSaveException chains its own to this one.
        /// </summary>
        protected CrmException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
        #endregion
    }
}
