/*
 * Exposes an arbitrary delegate as a WAMP procedure and turns one CALL into a RESULT or ERROR
 * reply. The constructor reads the delegate's parameters once: a leading `IWampConnection`
 * parameter is hidden from the advertised argument list and filled in on every call. `Invoke` runs
 * the delegate by reflection. A plain return value becomes an immediate `ResultMessage`. A
 * returned `Task` makes `Invoke` return null, and the reply is sent later on the connection by one
 * of two continuations.
 */
namespace update.Lib.Web.Wamp.Dealer
{
    using update.Lib.Extensions;
    using update.Lib.Web.Wamp.Messages;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements both the invocation side and the signature description (argument and return
    /// types) of a registered endpoint.
    /// </summary>
    public class DelegateInvoker : IWampEndpointInvoker, IWampEndpointInfo
    {
        readonly IList<Type> _callArguments;
        readonly Type _returnType;
        readonly Delegate _delegate;
        /// <summary>
        /// True when the delegate's first parameter is `IWampConnection`; `Invoke` must then
        /// prepend the connection to the caller's arguments.
        /// </summary>
        readonly bool _curryWithConnection;

        public DelegateInvoker(Delegate @delegate)
        {
            var methodInfo = @delegate.GetMethodInfo();
            var arguments = methodInfo.GetParameters()
                                      .Select(p => p.ParameterType)
                                      .ToList();

            // Example: for a delegate `(IWampConnection, int, string)` the exposed `ArgumentTypes`
            // are `[int, string]`, so clients never send the connection themselves.
            if (arguments.Count > 0 && arguments[0] == typeof(IWampConnection))
            {
                _curryWithConnection = true;
                arguments.RemoveAt(0);
            }

            _delegate = @delegate;
            _callArguments = arguments;
            // A void method is reported as a null return type, which the synchronous reply path
            // uses to send no result arguments.
            _returnType = (methodInfo.ReturnType == typeof(void))
                          ? null
                          : methodInfo.ReturnType;
        }

        public IList<Type> ArgumentTypes
        {
            get { return _callArguments; }
        }

        public Type ReturnType
        {
            get { return _returnType; }
        }

        public IWampMessage Invoke(IWampConnection connection, CallMessage message)
        {
            try
            {
                var arguments = message.Arguments;

                if (_curryWithConnection)
                {
                    // Null call arguments are treated as an empty list, so `[5, "a"]` becomes
                    // `[connection, 5, "a"]` and no arguments become `[connection]`.
                    var originalArguments = message.Arguments ?? new object[0];
                    arguments = new object[originalArguments.Length + 1];
                    arguments[0] = connection;
                    Array.Copy(originalArguments, 0, arguments, 1, originalArguments.Length);
                }

                // `DynamicInvoke` wraps exceptions thrown by the delegate in
                // `TargetInvocationException`, which the catch block unwraps.
                var result = _delegate.DynamicInvoke(arguments);
                var task = result as Task;
                if (task == null)
                {
                    return new ResultMessage()
                    {
                        Request = message.Request,
                        Arguments = _returnType != null
                                  ? new[] { result }
                                  : null
                    };
                }

                // A non-generic `Task` has no `Result` property, so the reply then carries no
                // arguments. A `Task<T>` result is read by reflection because `T` is unknown here.
                task.ContinueWith(t =>
                {
                    result = null;
                    var resultProperty = t.GetType().GetProperty("Result");
                    if (resultProperty != null)
                        result = resultProperty.GetValue(t);

                    connection.Send(new ResultMessage()
                    {
                        Request = message.Request,
                        Arguments = result != null
                                  ? new[] { result }
                                  : null
                    });
                }, TaskContinuationOptions.OnlyOnRanToCompletion);

                // Exactly one of the two continuations runs, because their options are
                // complementary. This one turns a fault or a cancellation into an ERROR message.
                task.ContinueWith(t =>
                {
                    if (t.Exception != null)
                    {
                        var ex = t.Exception.InnerException ?? t.Exception;
                        // A `WampException` carries its own message type and request id, and these
                        // take precedence over the ones from the CALL.
                        var error = (ex as WampException) != null
                                  ? WampTools.ToErrorMessage(((WampException)ex).MessageType, ((WampException)ex).Request, ex)
                                  : WampTools.ToErrorMessage(message.MessageType, message.Request, ex);
                        connection.Send(error);
                    }
                    else if (t.IsCanceled)
                        connection.Send(WampTools.ToErrorMessage(message.MessageType, message.Request, new TaskCanceledException(t)));
                }, TaskContinuationOptions.NotOnRanToCompletion);

                // Null means no immediate reply; the continuations above send the RESULT or ERROR
                // once the task finishes.
                return null;
            }
            catch (Exception ex)
            {
                // Exceptions that `IsCorruptingState` flags are rethrown. All others are reported
                // to the caller as an ERROR for this request.
                if (ex.IsCorruptingState())
                    throw;

                if ((ex is TargetInvocationException) && ex.InnerException != null)
                    ex = ex.InnerException;

                return WampTools.ToErrorMessage(message, ex);
            }
        }
    }
}
