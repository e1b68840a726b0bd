using System;
using System.Runtime.Serialization;

namespace Belnevo.Infrastructure
{
    /// <summary>
    /// Base for domain model errors. Derived errors name a text key and its parameters, which the
    /// user interface turns into a localised message.
    /// </summary>
    [Serializable]
    public class DomainModelException : Exception
    {
        public DomainModelException()
        {
        }

        public DomainModelException(string message) : base(message)
        {
        }

        public DomainModelException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected DomainModelException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Text key of the localised error message; null when the error has none.
        /// </summary>
        public virtual string GetNotificationErrorKey
        {
            get { return null; }
        }

        /// <summary>
        /// Parameters for the placeholders of the localised error message.
        /// </summary>
        public virtual object[] GetNotificationErrorParams
        {
            get { return new object[0]; }
        }
    }
}
