using System.Linq;
using Belnevo.Infrastructure.Diagnostics.Log4Net;
using Belnevo.Infrastructure.Diagnostics.Logging;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Core.Activators.Delegate;
using Autofac.Core.Lifetime;
using Autofac.Core.Registration;
using Autofac.Features.ResolveAnything;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Belnevo.NotificationsEngine.ApplicationModel
{
    /// <summary>
    /// Registration source for Log4Net
    /// </summary>
    public class Log4NetRegistrationSource : IRegistrationSource
    {
        private readonly string configFilename;
        private readonly string factoryName;
        private readonly Log4netLoggerFactory loggerFactory;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configFilename">Config filename</param>
        /// <param name="factoryName">Factory name</param>
        public Log4NetRegistrationSource(string configFilename, string factoryName)
        {
            this.configFilename = configFilename;
            this.factoryName = factoryName;
            loggerFactory = new Log4netLoggerFactory();
            loggerFactory.InitializeLoggingFactory(configFilename, factoryName);
        }


        /// <summary>
        /// Indicates whether the registration source provides registrations for individual
        ///   components to be hosted by a container.
        /// </summary>
        public bool IsAdapterForIndividualComponents
        {
            get { return false; }
        }


        /// <summary>
        /// Provide one or more component registrations for a requested service.
        /// </summary>
        /// <param name="service">Service to be resolved..</param>
        /// <param name="registrationAccessor">A function of one argument - service - that returns an
        /// IEnumerable of preexisting component registrations for that service.</param>
        /// <returns>A set of registrations that provide the requested service, or no
        /// registrations.</returns>
        public IEnumerable<IComponentRegistration> RegistrationsFor(Service service, Func<Service, IEnumerable<IComponentRegistration>> registrationAccessor)
        {
            // Services requested by name or key carry no type, so this source has nothing to offer
            // for them.
            var swt = service as IServiceWithType;
            if (swt == null)
            {
                return Enumerable.Empty<IComponentRegistration>();
            }
            // Only ILogger and closed ILogger<T> requests (or types assignable to them) get a
            // registration; anything else is left to other sources.
            if (!OpenGenericIsAssignableFrom(typeof(ILogger<>), swt.ServiceType) && !typeof(ILogger).IsAssignableFrom(swt.ServiceType))
            {
                return Enumerable.Empty<IComponentRegistration>();
            }

            // A fresh registration is built per request with a new id and shared nowhere, so every
            // resolve creates its own logger owned and disposed by the current lifetime scope.
            var instance = new ComponentRegistration(
                Guid.NewGuid(),
                new DelegateActivator(swt.ServiceType, (c, p) =>
                    {
                        // For ILogger<T> the single generic argument T names the logger; a
                        // non-generic ILogger gets a logger named after the ILogger type itself.
                        var args = swt.ServiceType.GetGenericArguments();
                        if (args.Length == 1)
                        {
                            return loggerFactory.Create(args[0]);
                        }
                        return loggerFactory.Create(typeof(ILogger));
                    }),
                new CurrentScopeLifetime(),
                InstanceSharing.None,
                InstanceOwnership.OwnedByLifetimeScope,
                new[] { service },
                new Dictionary<string, object>());

            return new IComponentRegistration[] { instance };
        }

        /// <summary>
        /// True when typeToCheck is, implements or derives from some closed form of
        /// openGenericType, such as ILogger&lt;Foo&gt; against ILogger&lt;&gt;.
        /// </summary>
        private bool OpenGenericIsAssignableFrom(Type openGenericType, Type typeToCheck)
        {
            if (!openGenericType.IsGenericType || typeToCheck == null)
            {
                return false;
            }

            if (typeToCheck.IsGenericType)
            {
                var args = typeToCheck.GetGenericArguments();

                // An arity mismatch means MakeGenericType would throw, so it is rejected before
                // trying.
                if (args.Length != openGenericType.GetGenericArguments().Length)
                {
                    return false;
                }

                try
                {
                    var closedTypeToCheck = openGenericType.MakeGenericType(args);

                    return closedTypeToCheck.IsAssignableFrom(typeToCheck);
                }
                catch
                {
                    // Can happen if you try to map IFoo<int, string> to
                    // IFoo<TKey, TValue> due to generic constraints.
                    return false;
                }
            }
            else
            {
                // A non-generic type can still implement ILogger<T> through a base class or an
                // interface, so both are searched recursively until BaseType runs out at null.
                return OpenGenericIsAssignableFrom(openGenericType, typeToCheck.BaseType)
                    || typeToCheck.GetInterfaces().Any(i => OpenGenericIsAssignableFrom(openGenericType, i));
            }
        }
    }
}
