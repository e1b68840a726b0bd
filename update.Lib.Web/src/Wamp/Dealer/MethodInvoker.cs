namespace update.Lib.Web.Wamp.Dealer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Messages;
    using System.Reflection;
    using update.Lib.Extensions;

    /// <summary>
    /// Invokes a static or instance <see cref="MethodInfo"/>.
    /// </summary>
    /// <seealso cref="IWampEndpointInvoker" />
    /// <seealso cref="IWampEndpointInfo" />
    internal class MethodInvoker : IWampEndpointInvoker, IWampEndpointInfo
    {
        /// <summary>
        /// The method to invoke.
        /// </summary>
        private readonly MethodInfo _method;

        /// <summary>
        /// The method argument types.
        /// </summary>
        private readonly List<Type> _argumentTypes;

        /// <summary>
        /// The method return type.
        /// </summary>
        /// <remarks>
        /// <c>null</c> if the return type is <see cref="void"/>.
        /// </remarks>
        private readonly Type _returnType;

        /// <summary>
        /// A value indicating whether the method is static.
        /// </summary>
        private readonly bool _isStatic;

        /// <summary>
        /// The method name, including the declaring type if known.
        /// </summary>
        private readonly string _name;

        /// <summary>
        /// A value indicating whether the method is curried with <see cref="IWampConnection"/>.
        /// </summary>
        private readonly bool _curryWithConnection;

        /// <summary>
        /// The target instance.
        /// </summary>
        private readonly object _target;

        /// <summary>
        /// The provider for the target instance.
        /// </summary>
        private readonly Func<IWampConnection, CallMessage, object> _targetProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodInvoker" /> class using the specified method and target instance.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        /// <param name="target">The target instance.</param>
        public MethodInvoker(MethodInfo method, object target)
            : this(method)
        {
            this._target = target;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodInvoker" /> class using the specified method and target instance provider.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        /// <param name="targetProvider">The target instance provider.</param>
        public MethodInvoker(MethodInfo method, Func<IWampConnection, CallMessage, object> targetProvider)
            : this(method)
        {
            this._targetProvider = targetProvider;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MethodInvoker" /> type.
        /// </summary>
        /// <param name="method">The method to invoke.</param>
        private MethodInvoker(MethodInfo method)
        {
            this._method = method;
            List<Type> argTypes = method.GetParameters()
                .Select(p => p.ParameterType)
                .ToList();

            // If the first parameter is an IWampConnection, it is filled with the calling
            // connection and removed from the argument types the client must supply.
            if (argTypes.Count > 0 && argTypes[0] == typeof(IWampConnection))
            {
                this._curryWithConnection = true;
                argTypes.RemoveAt(0);
            }

            this._argumentTypes = argTypes;
            // The return type is null for void methods, and Invoke then sends a result with null
            // Arguments.
            this._returnType = method.ReturnType != typeof(void) ? method.ReturnType : null;
            this._isStatic = method.IsStatic;
            this._name = (method.DeclaringType != null ? method.DeclaringType.Name + "." : string.Empty)
                + method.Name;
        }

        /// <summary>
        /// Gets a list of expected argument types.
        /// </summary>
        /// <value>The argument types.</value>
        public IList<Type> ArgumentTypes
        {
            get
            {
                return this._argumentTypes;
            }
        }

        /// <summary>
        /// Gets the type of the result produced by the procedure.
        /// </summary>
        /// <value>The return type, or <c>null</c> if the procedure returned <see langword="void"/>.</value>
        public Type ReturnType
        {
            get
            {
                return this._returnType;
            }
        }

        /// <summary>
        /// Invokes the procedure with the provided parameters.
        /// </summary>
        /// <param name="connection">The connection in which the procedure was called.</param>
        /// <param name="message">The call message that must be delivered to the procedure.</param>
        /// <returns>An optional return message.</returns>
        public IWampMessage Invoke(IWampConnection connection, CallMessage message)
        {
            // The provider runs before the try block, so an exception it throws is not turned into
            // an error message.
            object target = (this._targetProvider != null) ? this._targetProvider.Invoke(connection, message) : this._target;
            try
            {
                if (target == null && this._isStatic == false)
                {
                    throw new InvalidOperationException(string.Format("Failed to call non-static method '{0}' without a target instance.", this._name));
                }

                // The client's arguments are passed by position, so their count and types must fit
                // the method, or the reflection call fails and becomes an error message.
                object[] args = message.Arguments;

                if (this._curryWithConnection)
                {
                    // When the connection is prepended, the array grows by one. For example, 2
                    // client arguments become 3, with the connection at index 0. Null Arguments
                    // count as no client arguments.
                    object[] clientArgs = message.Arguments ?? new object[0];
                    args = new object[clientArgs.Length + 1];
                    args[0] = connection;
                    Array.Copy(clientArgs, 0, args, 1, clientArgs.Length);
                }

                object result = this._method.Invoke(target, args);

                return new ResultMessage()
                {
                    Request = message.Request,
                    Arguments = (this._returnType != null) ? new object[] { result } : null,
                };
            }
            catch (Exception ex)
            {
                // Corrupting-state exceptions are rethrown. All others become an error message
                // returned to the caller.
                if (ex.IsCorruptingState())
                {
                    throw;
                }
                else
                {
                    return Wamp.WampTools.ToErrorMessage(message, ex);
                }
            }
        }
    }
}
