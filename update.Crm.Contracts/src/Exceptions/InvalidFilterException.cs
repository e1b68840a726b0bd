/*
 * Exception carrying the Default.InvalidFilter uid. Every public constructor fixes that uid, so,
 * unlike the login exceptions, no overload lets a caller choose another.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Exceptions
{
    [Serializable]
    public class InvalidFilterException : CrmBaseException
    {
        /// <summary>
        /// No message is passed, so the text comes from the base class.
        /// </summary>
        public InvalidFilterException() : base(ErrorUids.Default.InvalidFilter) { }
        public InvalidFilterException(string errorMessage) : base(ErrorUids.Default.InvalidFilter, errorMessage) { }
        public InvalidFilterException(string errorMessage, Exception ex) : base(ErrorUids.Default.InvalidFilter, errorMessage, ex) { }
        protected InvalidFilterException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
