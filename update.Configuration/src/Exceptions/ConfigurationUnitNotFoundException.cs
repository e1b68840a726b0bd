/*
 * Exception for a configuration unit that cannot be found. Every public constructor tags it with
 * ErrorUids.Default.NotFound. This file declares no ErrorUids alias, so the name resolves through
 * its imported namespaces.
 */
using System;

using update.Configuration.Contracts;
using update.Lib.Contracts.Exceptions;

namespace update.Configuration.Exceptions
{
    [Serializable]
	public class ConfigurationUnitNotFoundException : ConfigurationException
	{
		public ConfigurationUnitNotFoundException() : base(ErrorUids.Default.NotFound) { }
        public ConfigurationUnitNotFoundException(string message) : base(ErrorUids.Default.NotFound, message) { }
        public ConfigurationUnitNotFoundException(string message, Exception innerException) : base(ErrorUids.Default.NotFound, message, innerException) { }
        /// <summary>
        /// Deserialization constructor. It passes the stored data unchanged to
        /// ConfigurationException.
        /// </summary>
        protected ConfigurationUnitNotFoundException(System.Runtime.Serialization.SerializationInfo serializationInfo, System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
    }
}
