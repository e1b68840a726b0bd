/*
 * Defines an exception type for a hash that fails validation, offering empty, message, and
 * message-with-inner-exception constructors.
 */
using System;

namespace Belnevo.Lib.OAuth2.Provider.Exceptions
{
    public class InvalidHashException : Exception
    {
        public InvalidHashException()
        {
        }

        public InvalidHashException(string message)
            : base(message)
        {
        }

        public InvalidHashException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
