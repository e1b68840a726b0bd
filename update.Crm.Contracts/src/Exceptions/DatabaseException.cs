/*
 * Database-category exception. Constructors without a uid use Database.Unspecified, and the uid
 * overloads let subclasses such as DatabaseAccessDeniedException supply their own database uid
 * while keeping this type.
 */
using System;
using System.Runtime.Serialization;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.Exceptions
{

    // This is a external service exception and as such:
    // NOTE: Do not change the serialized form of this type.
    [Serializable]
    public class DatabaseException : CrmBaseException
    {
        /// <summary>
        /// Unlike CrmBaseException, the default here is the database group's Unspecified uid.
        /// </summary>
        public DatabaseException() : base(ErrorUids.Database.Unspecified) { }
        public DatabaseException(string errorMessage) : base(ErrorUids.Database.Unspecified, errorMessage) { }
        public DatabaseException(string errorMessage, Exception ex) : base(ErrorUids.Database.Unspecified, errorMessage, ex) { }
        public DatabaseException(Lib.Contracts.ErrorUid errorUid, string message) : base(errorUid, message) { }
        public DatabaseException(Lib.Contracts.ErrorUid errorUid, string errorMessage, Exception ex) : base(errorUid, errorMessage, ex) { }
        /// <summary>
        /// This type adds no fields, so deserialization is left entirely to the base class.
        /// </summary>
        protected DatabaseException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
