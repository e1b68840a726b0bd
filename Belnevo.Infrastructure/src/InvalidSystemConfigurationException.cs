using System;
using System.Runtime.Serialization;

namespace Belnevo.Infrastructure
{
    /// <summary>
    /// Thrown when a configuration the system needs (a file, a connection string) is missing or unusable.
    /// </summary>
    [Serializable]
    public class InvalidSystemConfigurationException : Exception
    {
        public InvalidSystemConfigurationException(string message) : base(message)
        {
        }

        protected InvalidSystemConfigurationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
