/*
 * Base exception for the configuration layer, built on BusinessLogicException so that it carries
 * an ErrorUid. Overloads that take only a message set the id to ErrorUids.Default.Unspecified. The
 * ErrorUid overloads let the derived access-denied, database, read-only and not-found exceptions
 * fix their own id.
 */
using System;

using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using ErrorUids = update.Configuration.Contracts.ErrorUids;

namespace update.Configuration.Exceptions
{
    [Serializable]
	public class ConfigurationException : BusinessLogicException
	{
		/// <summary>
		/// Passes nothing to the base, so unlike the message overloads it does not set
		/// Default.Unspecified. The id is whatever BusinessLogicException's parameterless
		/// constructor leaves.
		/// </summary>
		public ConfigurationException() { }
        public ConfigurationException(String errorMessage) : base(ErrorUids.Default.Unspecified, errorMessage) { }
        public ConfigurationException(String errorMessage, Exception innerException) : base(ErrorUids.Default.Unspecified, errorMessage, innerException) { }

        public ConfigurationException(ErrorUid errorUid) : base(errorUid) { }
        public ConfigurationException(ErrorUid errorUid, String errorMessage) : base(errorUid, errorMessage) { }
        public ConfigurationException(ErrorUid errorUid, String errorMessage, Exception ex) : base(errorUid, errorMessage, ex) { }
        public ConfigurationException(ErrorUid errorUid, Exception ex) : base(errorUid, ex) { }

        protected ConfigurationException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
