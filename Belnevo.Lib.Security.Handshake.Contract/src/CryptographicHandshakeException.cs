using System;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    /// <summary>
    /// Represents an exception that is thrown when an error occurs while using
    /// this library.
    /// </summary>
    public class CryptographicHandshakeException: Exception
    {
        /// <summary>
        /// Initializes a new instance with the specified message.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        public CryptographicHandshakeException(string message):base(message)
        {

        }
        /// <summary>
        /// Initializes a new instance with the specified message and inner exception.
        /// </summary>
        /// <param name="message">A message that describes the error.</param>
        /// <param name="innerException">An exception that caused this exception.</param>
        public CryptographicHandshakeException(string message, Exception innerException):base(message, innerException)
        {

        }
    }
}
