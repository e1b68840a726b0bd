/*
 * Maps exceptions to WAMP ERROR messages and ERROR messages back to `WampException`, and runs
 * handler actions so their failures become ERROR replies. `ToErrorMessage` chooses the error code
 * and attaches the exception's message, localized message and stack trace as details.
 * `ToException` reads them back, preferring the localized text. The `WithErrorHandling` helpers
 * send the resulting ERROR on the connection instead of letting the exception escape.
 */
namespace update.Lib.Web.Wamp
{
    using update.Lib.Contracts;
    using update.Lib.Extensions;
    using update.Lib.Web.Wamp.Messages;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO.Compression;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using update.Lib.Contracts.Exceptions;

    public static class WampTools
    {
        /// <summary>
        /// Shared placeholder for an entry with no fields, such as the dealer role advertised in
        /// WELCOME.
        /// </summary>
        public static readonly object EmptyObject = new object();

        /// <summary>
        /// Payload placed in `ErrorMessage.Details`; its private properties are reached by
        /// reflection. `LocalizedMessage` is filled only for `BusinessLogicException`.
        /// </summary>
        class ExceptionErrorDetails
        {
            public ExceptionErrorDetails(Exception ex)
            {
                Message = ex.Message;
                StackTrace = ex.StackTrace;
                var busEx = ex as BusinessLogicException;
                if(busEx != null)
                {
                    LocalizedMessage = busEx.LocalizedMessage;
                };
            }

            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used via reflection")]
            string Message { get; set; }

            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used via reflection")]
            string LocalizedMessage { get; set; }

            [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used via reflection")]
            string StackTrace { get; set; }
        }

        public static ErrorMessage ToErrorMessage(WampRequestMessage message, Exception ex)
        {
            return ToErrorMessage(message.MessageType, message.Request, ex);
        }

        public static ErrorMessage ToErrorMessage(MessageType requestMessageType, WampId request, Exception ex)
        {
            // One level of `TargetInvocationException` is unwrapped so the error describes the
            // delegate's own exception.
            if (ex is TargetInvocationException && ex.InnerException != null)
                ex = ex.InnerException;

            var busExc = ex as BusinessLogicException;
            // Example: a `BusinessLogicException` reports its `ErrorUid`, while an
            // `InvalidOperationException` reports `InvalidOperationException`.
            var errorUid = busExc != null ? busExc.ErrorUid.ToString() : ex.GetType().Name;

            return new ErrorMessage()
            {
                RequestMessageType = requestMessageType,
                Request = request,
                Details = new ExceptionErrorDetails(ex),
                Error = errorUid, 
            };
        }

        public static WampException ToException(ErrorMessage error)
        {
            var message = error.Error;
            // When the details are a dictionary, `localizedMessage` wins over `message`. If
            // neither is present the error code is used, and `Unknown error` only when that is
            // null too.
            var details = error.Details as IDictionary<string, object>;
            if (details != null)
                message = details.GetAsOrDefault("localizedMessage", (string)null) ?? details.GetAsOrDefault("message", (string)null);

            message = message ?? error.Error ?? "Unknown error";
            return new WampException(ErrorUids.Wamp.ErrorMessage, message)
                   {
                       MessageType = error.RequestMessageType,
                       Request = error.Request
                   };
        }

        /// <summary>
        /// Only `WampException` is caught, and other exceptions propagate. After sending the ERROR
        /// it returns `default(T)`, e.g. null for reference types.
        /// </summary>
        internal static T WithErrorHandling<T>(IWampConnection connection, Func<T> action)
        {
            try
            {
                return action();
            }
            catch (WampException ex)
            {
                var error = ToErrorMessage(ex.MessageType, ex.Request, ex);
                connection.Send(error);
                return default(T);
            }
        }

        /// <summary>
        /// A `WampException` is reported under its own message type and request id, and any other
        /// exception under the request being handled.
        /// </summary>
        internal static void WithErrorHandling(IWampConnection connection, WampRequestMessage message, Action action)
        {
            try
            {
                action();
            }
            catch (WampException ex)
            {
                var error = ToErrorMessage(ex.MessageType, ex.Request, ex);
                connection.Send(error);
            }
            catch (Exception ex)
            {
                var error = ToErrorMessage(message.MessageType, message.Request, ex);
                connection.Send(error);
            }
        }
    }
}
