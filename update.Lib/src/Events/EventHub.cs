/*
 * Keeps a registry of named events, each held as a RegisteredEvent<T> under its name. An entry is
 * created when the first handler subscribes through StartObserving, and StopObserving drops it
 * once that leaves it with no handlers. RaiseEvent and TryGetEvent only read the registry, so
 * raising a name nobody observes does nothing. Raise calls handlers in subscription order over a
 * snapshot, logs each call at debug level unless the handler method carries the NoLogging
 * metadata, and rethrows a handler's exception, so any later handlers are skipped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;

using update.Lib.Contracts;
using update.Lib.Contracts.Events;
using update.Lib.Logging;

namespace update.Lib.Events
{
    /// <summary>
    /// Central event hub that holds all IEvents.
    /// </summary>
    [Export(typeof(IEventHub))]
    public class EventHub : IEventHub
    {
        /// <summary>
        /// Maps each event name to a RegisteredEvent&lt;T&gt; stored as object, because different
        /// names can carry different argument types.
        /// </summary>
        private readonly Dictionary<string, object> _events = new Dictionary<string, object>();

        #region IEventHub

        /// <summary>
        /// Raise an event.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="args">
        /// The args.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate", Justification = "This method is part of a custom event implementation.")]
        public void RaiseEvent<T>(string eventName, object sender, T args)
           where T : EventArgs
        {
            object e;
            // TryGetValue leaves e null for an unknown name, and the check below turns that into a
            // no-op.
            _events.TryGetValue(eventName, out e);

            // If T differs from the type the name was registered with, the cast below throws
            // InvalidCastException.
            if (e != null)
            {
                ((IEvent<T>)e).Raise(sender, args);
            }
        }

        /// <summary>
        /// Get an event interface without registering yourself as an observer.
        /// </summary>
        /// <typeparam name="T">
        /// </typeparam>
        /// <param name="eventName">
        /// </param>
        /// <returns>
        /// </returns>
        public IEvent<T> TryGetEvent<T>(string eventName)
           where T : EventArgs
        {
            object e;
            if (_events.TryGetValue(eventName, out e))
            {
                // Throws InvalidCastException if T is not the argument type the name was
                // registered with.
                return (IEvent<T>)e;
            }

            // Reached when no handler has subscribed, or when the last one has stopped observing.
            return null;
        }

        /// <summary>
        /// Determines if an event is being observed.
        /// </summary>
        /// <param name="eventName">
        /// The event name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsObserved(string eventName)
        {
            // Entries are removed when their last handler stops observing, so this is mostly
            // whether any handler is attached.
            return _events.ContainsKey(eventName);
        }

        /// <summary>
        /// Starts observing an event.
        /// </summary>
        /// <param name="eventName">
        /// </param>
        /// <param name="handler">
        /// The handler.
        /// </param>
        /// <exception cref="ArgumentException"></exception>
        public void StartObserving<T>(string eventName, EventHandler<T> handler)
           where T : EventArgs
        {
            object e;
            if (!_events.TryGetValue(eventName, out e))
            {
                // The first subscriber's T fixes the argument type for this name until the entry
                // is removed again.
                e = RegisterEvent<T>(eventName);
            }

            if (e != null)
            {
                // Reads T from the stored RegisteredEvent<T>. If a name was registered with
                // argument type A, a later StartObserving<B> gets a descriptive ArgumentException
                // here instead of an invalid cast.
                Type type = e.GetType().GetGenericArguments()[0];

                if (type != typeof(T))
                {
                    throw new ArgumentException(
                       string.Format(CultureInfo.InvariantCulture, "Invalid type for event handler: is {0}, should be {1}", typeof(T), type));
                }

                ((RegisteredEvent<T>)e).AddHandler(handler);
            }
        }

        /// <summary>
        /// Stops observing an event.
        /// </summary>
        /// <param name="eventName">The event to stop observing.</param>
        /// <param name="handler">The event handler.</param>
        public void StopObserving<T>(string eventName, EventHandler<T> handler)
           where T : EventArgs
        {
            object e;
            if (_events.TryGetValue(eventName, out e))
            {
                // Stopping an unknown name does nothing, but a wrong T for a known name throws
                // InvalidCastException.
                var registeredEvent = (RegisteredEvent<T>)e;
                registeredEvent.RemoveHandler(handler);

                if (!registeredEvent.IsObserved)
                {
                    // Removing the empty entry lets a later StartObserving register the same name
                    // with a different argument type.
                    _events.Remove(eventName);
                }
            }
        }

        #endregion

        #region Private members

        private RegisteredEvent<T> RegisterEvent<T>(string eventName)
           where T : EventArgs
        {
            var e = new RegisteredEvent<T>(eventName);

            // Only called when the name is absent, so nothing is overwritten.
            _events[eventName] = e;

            return e;
        }

        #endregion

        private class RegisteredEvent<T> : IEvent<T>
           where T : EventArgs
        {
            /// <summary>
            /// Stays null until the first AddHandler; IsObserved and Raise check for that.
            /// </summary>
            private IList<RegisteredEventHandler> _handlers;

            public RegisteredEvent(string name)
            {
                Name = name;
            }

            public bool IsObserved
            {
                get
                {
                    return _handlers != null && _handlers.Count > 0;
                }
            }

            #region IEvent<T> Members

            public string Name
            {
                get;
                private set;
            }

            #endregion

            public void Raise(object sender, T args)
            {
                // Also guards the snapshot below against a null _handlers.
                if (!IsObserved) { return; }

                // This copies the list, so a handler that adds or removes handlers for this same
                // event during Raise does not affect the handlers called by this Raise.
                IList<RegisteredEventHandler> handlers = _handlers.ToList();

                var log = Logging.Log.Current;

                // Evaluated once per Raise, not once per handler.
                bool debug = log.IsLogged(LogFacilities.Events, Logging.LogLevel.Debug);

                int n = handlers.Count;
                // One-based position, so the debug line reads like "(2 of 3)".
                int i = 1;

                foreach (RegisteredEventHandler f in handlers)
                {
                    if (debug && f.Log)
                    {
                        log.DebugFormat(LogFacilities.Events, "Event '{0}': calling handler '{1}' ({2} of {3})", Name, f.Name, i, n);
                    }

                    try
                    {
                        f.Handler(sender, args);
                    }
                    catch (Exception e)
                    {
                        log.Error(LogFacilities.Events, string.Format(CultureInfo.InvariantCulture, "Event '{0}': handler '{1}' failed with an exception.", Name, f.Name), e);

                        // Rethrowing keeps the original stack trace, and the remaining handlers in
                        // the snapshot are not called.
                        throw;
                    }

                    i++;
                }
            }

            public void AddHandler(EventHandler<T> handler)
            {
                if (_handlers == null)
                {
                    _handlers = new List<RegisteredEventHandler>();
                }
                // All returns true for a method with no MetadataAttribute, so only a handler
                // marked with the NoLogging name is excluded from per-call debug logging.
                bool log = handler.GetMethodInfo().GetCustomAttributes<MetadataAttribute>().All(a => a.Name != "update.Lib.Events/NoLogging");

                var h = new RegisteredEventHandler
                {
                    Handler = handler,
                    Name = GetHandlerName(handler),
                    Log = log
                };
                _handlers.Add(h);

                Logging.Log.Current.DebugFormat(LogFacilities.Events, "Event '{0}': Started observing with handler '{1}'", Name, h.Name);
            }

            public void RemoveHandler(EventHandler<T> handler)
            {
                // Matches by delegate equality and removes only the first match, so a handler
                // added twice must be removed twice.
                RegisteredEventHandler h = _handlers.FirstOrDefault(h1 => h1.Handler == handler);
                
                if (h == null)
                {
                    Logging.Log.Current.WarningFormat(LogFacilities.Events, "Event '{0}': Attempt to stop observing for unknown handler '{1}'. Duplicate call to StopObserving<T>()?", 
                        Name, GetHandlerName(handler));

                    return;
                }

                _handlers.Remove(h);

                Logging.Log.Current.DebugFormat(LogFacilities.Events, "Event '{0}': Stopped observing with handler '{1}'", Name, h.Name);
            }

            private static string GetHandlerName(EventHandler<T> handler)
            {
                if (handler == null)
                {
                    // Lets the warning in RemoveHandler name a null handler instead of failing.
                    return "<null>";
                }

                MethodInfo mi = handler.GetMethodInfo();
                // Produces "Type.Method", or just the method name when there is no declaring type.
                return mi.DeclaringType != null ?
                        mi.DeclaringType.Name + "." + mi.Name :
                            mi.Name;
            }

            /// <summary>
            /// Holds the display name and log flag, which are worked out once at subscription
            /// rather than on every Raise.
            /// </summary>
            private class RegisteredEventHandler
            {
                public EventHandler<T> Handler
                {
                    get;
                    set;
                }

                public string Name
                {
                    get;
                    set;
                }

                public bool Log
                {
                    get;
                    set;
                }
            }
        }
    }
}
