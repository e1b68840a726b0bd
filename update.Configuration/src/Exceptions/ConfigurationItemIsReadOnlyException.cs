/*
 * Exception for an attempt to change a configuration item that may not be changed. Most
 * constructors set the error id to ErrorUids.Default.ReadOnly.
 */
using System;

using update.Configuration.Contracts;
using update.Lib.Contracts;
using ErrorUids = update.Configuration.Contracts.ErrorUids;

namespace update.Configuration.Exceptions
{
    [Serializable]
    public class ConfigurationItemIsReadOnlyException : ConfigurationException
	{
		public ConfigurationItemIsReadOnlyException() : base(ErrorUids.Default.ReadOnly) { }
        /// <summary>
        /// This is the only overload where the caller chooses the error id, for read-only cases
        /// that need an ErrorUid other than Default.ReadOnly. It passes no message.
        /// </summary>
        public ConfigurationItemIsReadOnlyException(ErrorUid uid) : base(uid) { }
        public ConfigurationItemIsReadOnlyException(string message) : base(ErrorUids.Default.ReadOnly, message) { }
        public ConfigurationItemIsReadOnlyException(string message, Exception innerException) : base(ErrorUids.Default.ReadOnly, message, innerException) { }
        protected ConfigurationItemIsReadOnlyException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
