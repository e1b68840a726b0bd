/*
 * Exception for denied access to configuration data. Every public constructor fixes the error id
 * to ErrorUids.Default.AccessDenied and passes any message and inner exception on to
 * ConfigurationException.
 */
using System;

using update.Configuration.Contracts;
using update.Lib.Contracts;
using ErrorUids = update.Configuration.Contracts.ErrorUids;

namespace update.Configuration.Exceptions
{
    [Serializable]
	public class ConfigurationAccessDeniedException : ConfigurationException
	{
		public ConfigurationAccessDeniedException() : base(ErrorUids.Default.AccessDenied) { }
        public ConfigurationAccessDeniedException(string message) : base(ErrorUids.Default.AccessDenied, message) { }
        public ConfigurationAccessDeniedException(string message, Exception innerException) : base(ErrorUids.Default.AccessDenied, message, innerException) { }
        /// <summary>
        /// Deserialization constructor, which [Serializable] types use to rebuild an instance. It
        /// hands the stored data to the base and sets no error id of its own.
        /// </summary>
        protected ConfigurationAccessDeniedException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
