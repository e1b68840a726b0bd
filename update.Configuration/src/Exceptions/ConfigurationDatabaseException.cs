/*
 * Exception for configuration database failures. Every public constructor tags it with
 * ErrorUids.Database.Unspecified, so this type gives callers no way to attach a more specific
 * database error id.
 */
using System;

using update.Configuration.Contracts;
using update.Lib.Contracts;
using ErrorUids = update.Configuration.Contracts.ErrorUids;

namespace update.Configuration.Exceptions
{
    [Serializable]
    public class ConfigurationDatabaseException : ConfigurationException
	{
		public ConfigurationDatabaseException() : base(ErrorUids.Database.Unspecified) { }
        public ConfigurationDatabaseException(string message) : base(ErrorUids.Database.Unspecified, message) { }
        public ConfigurationDatabaseException(string message, Exception innerException) : base(ErrorUids.Database.Unspecified, message, innerException) { }
        /// <summary>
        /// Deserialization constructor. It passes the stored data straight to
        /// ConfigurationException and sets no error id here.
        /// </summary>
        protected ConfigurationDatabaseException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
