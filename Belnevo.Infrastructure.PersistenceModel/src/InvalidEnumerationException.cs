using System;
using System.Runtime.Serialization;

namespace Belnevo.Infrastructure.PersistenceModel
{
    /// <summary>
    /// Occurs when a static enumeration cannot find a member by runtime identity.
    /// </summary>
    [Serializable]
    public class InvalidEnumerationException : DomainModelException
    {
        /// <summary>
        /// Creates a new invalid enumeration exception with a member value, description and enumeration type.
        /// </summary>
        public InvalidEnumerationException(object value, string description, Type enumType)
            : base(string.Format("'{0}' is not a valid {1} in {2}", value, description, enumType))
        {
        }

        /// <summary>
        /// Auto-generated during serialization
        /// </summary>
        protected InvalidEnumerationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the System.Exception class with serialized data.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This type adds no fields, so only the base exception data is written. The message
            // already holds the value, the description and the enumeration type, formatted when
            // the exception was created.
            base.GetObjectData(info, context);
        }
    }
}
