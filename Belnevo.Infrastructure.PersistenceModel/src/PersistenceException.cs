using System;
using System.Runtime.Serialization;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Marked serializable so the exception can cross application domain boundaries. The protected
    /// serialization constructor below is the one the runtime uses to rebuild it.
    /// </summary>
    [Serializable]
    public class PersistenceException : Exception
    {
        /// <summary>
        /// Constructs a new PersistenceException
        /// </summary>
        public PersistenceException()
            : base("Generic repository exception occurred.")
        {
        }

        /// <summary>
        /// Constructs a new PersistenceException from a message
        /// </summary>
        public PersistenceException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructs a new PersistenceException from a message and an inner exception.
        /// </summary>
        public PersistenceException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Auto-generated during serialization
        /// </summary>
        protected PersistenceException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class with serialized data.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // No extra state is added, so the base data is all there is to serialize. Any field
            // added later must be written here and read back in the serialization constructor.
            base.GetObjectData(info, context);
        }
    }
}
