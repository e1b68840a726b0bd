namespace update.Lib.Web.Wamp.Dealer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Web;

    /// <summary>
    /// Defines the <see cref="WampDealerExtensions" />
    /// </summary>
    public static class WampDealerExtensions
    {
        /// <summary>
        /// Registers the methods.
        /// </summary>
        /// <typeparam name="T">The type whose public instance methods are registered.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uriPrefix">The URI prefix.</param>
        /// <param name="instanceProvider">The instance provider.</param>
        [SuppressMessage("Microsoft.Globalization", "CA1308:NormalizeStringsToUppercase")]
        public static void RegisterMethods<T>(this WampDealer endpoints, string uriPrefix, Func<IWampConnection, Messages.CallMessage, object> instanceProvider)
        {
            // Only public instance methods are taken, and inherited public ones count too, so
            // methods from object such as ToString and GetHashCode get registered as well.
            foreach (MethodInfo instanceMethod in typeof(T).GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                // Skip property and event accessor methods
                if (instanceMethod.IsSpecialName)
                {
                    continue;
                }

                // The URI is the prefix followed by the lower-cased method name, with no separator
                // added, so the prefix must end in its own separator. Two overloads of one name
                // share a URI, and the one enumerated last wins.
                string methodUri = uriPrefix + instanceMethod.Name.ToLowerInvariant();
                // Each call gets its target from instanceProvider, which receives the connection
                // and call message, so it can return a fresh or per-connection instance.
                MethodInvoker invoker = new MethodInvoker(instanceMethod, instanceProvider);
                // Register overwrites any earlier registration under the same URI, and lookup
                // ignores case.
                endpoints.Register(methodUri, invoker);
            }
        }

        /// <summary>
        /// Defines the registration for the procedure with methods that return <c>void</c> and have one argument.
        /// </summary>
        /// <typeparam name="T">Type of the procedure argument.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uri">The procedure URI.</param>
        /// <param name="action">The procedure method expressed as an action.</param>
        public static void RegisterAction<T>(this WampDealer endpoints, string uri, Action<T> action)
        {
            // Each RegisterAction and RegisterFunc overload hands the delegate to DelegateInvoker.
            // The generic arities only fix the delegate shape at compile time.
            endpoints.Register(uri, new DelegateInvoker(action));
        }

        /// <summary>
        /// Defines the registration for the procedure with methods that return <c>void</c> and have two arguments.
        /// </summary>
        /// <typeparam name="T1">Type of the first procedure argument.</typeparam>
        /// <typeparam name="T2">Type of the second procedure argument.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uri">The procedure URI.</param>
        /// <param name="action">The procedure method expressed as an action.</param>
        public static void RegisterAction<T1, T2>(this WampDealer endpoints, string uri, Action<T1, T2> action)
        {
            endpoints.Register(uri, new DelegateInvoker(action));
        }

        /// <summary>
        /// Defines the registration for the procedure with methods that return <c>void</c> and have three arguments.
        /// </summary>
        /// <typeparam name="T1">Type of the first procedure argument.</typeparam>
        /// <typeparam name="T2">Type of the second procedure argument.</typeparam>
        /// <typeparam name="T3">Type of the third procedure argument.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uri">The procedure URI.</param>
        /// <param name="action">The procedure method expressed as an action.</param>
        public static void RegisterAction<T1, T2, T3>(this WampDealer endpoints, string uri, Action<T1, T2, T3> action)
        {
            endpoints.Register(uri, new DelegateInvoker(action));
        }

        /// <summary>
        /// Defines the registration for the procedure with methods that return a result and have no arguments.
        /// </summary>
        /// <typeparam name="T">Type of procedure result.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uri">The procedure URI.</param>
        /// <param name="action">The procedure method expressed as an action.</param>
        public static void RegisterFunc<T>(this WampDealer endpoints, string uri, Func<T> action)
        {
            // Func overloads list the argument types first and the result type last, so
            // RegisterFunc<T1, T2> takes a T1 and returns a T2.
            endpoints.Register(uri, new DelegateInvoker(action));
        }

        /// <summary>
        /// Defines the registration for the procedure with methods that return a result and have one argument.
        /// </summary>
        /// <typeparam name="T1">Type of the first procedure argument.</typeparam>
        /// <typeparam name="T2">Type of procedure result.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uri">The procedure URI.</param>
        /// <param name="action">The procedure method expressed as an action.</param>
        public static void RegisterFunc<T1, T2>(this WampDealer endpoints, string uri, Func<T1, T2> action)
        {
            endpoints.Register(uri, new DelegateInvoker(action));
        }

        /// <summary>
        /// Defines the registration for the procedure with methods that return a result and have two arguments.
        /// </summary>
        /// <typeparam name="T1">Type of the first procedure argument.</typeparam>
        /// <typeparam name="T2">Type of the second procedure argument.</typeparam>
        /// <typeparam name="T3">Type of procedure result.</typeparam>
        /// <param name="endpoints">The endpoints.</param>
        /// <param name="uri">The procedure URI.</param>
        /// <param name="action">The procedure method expressed as an action.</param>
        public static void RegisterFunc<T1, T2, T3>(this WampDealer endpoints, string uri, Func<T1, T2, T3> action)
        {
            endpoints.Register(uri, new DelegateInvoker(action));
        }
    }
}
