/*
 * Defines an exception for an operation that cannot be carried out, with the usual empty, message,
 * and message-with-inner-exception constructors.
 */
using System;

namespace Belnevo.Lib.OAuth2.Provider.Exceptions
{
    public class CannotPerformOperationException : Exception
    {
        public CannotPerformOperationException()
        {
        }

        public CannotPerformOperationException(string message)
            : base(message)
        {
        }

        public CannotPerformOperationException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
