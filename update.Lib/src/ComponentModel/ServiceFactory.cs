/*
 * Creates service instances from registrations kept in a case-insensitive dictionary keyed by the
 * string form of each ServiceId. A failed lookup throws unless AutoRegisterUnknownTypes is on, in
 * which case a concrete type is registered on the fly. Each creation builds and caches a
 * constructor delegate on the registration. The registration's own InstanceCreated handler and
 * then the factory-wide InstanceCreated event may each replace the result, in that order.
 */
namespace update.Lib.ComponentModel
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Reflection;
  using Contracts;
  using Contracts.Annotations;
  using Contracts.Services;
  using Logging;
  using Reflection;

  [Export(typeof(IServiceFactory))]
  public sealed class ServiceFactory : IServiceFactory
  {
    public event EventHandler<FactoryInstanceCreatedEventArgs> InstanceCreated;

    public bool AutoRegisterUnknownTypes { get; set; }

    [NotNull]
    public object CreateInstance(ServiceId id, params object[] args)
    {
      string uri = ToKey(id);

      ServiceFactoryRegistration registration;
      _registrations.TryGetValue(uri, out registration);

      // Auto-registration needs a non-null, non-interface Type. The new registration carries only
      // the Id and is then read back from the dictionary.
      if (registration == null)
      {
        if (!AutoRegisterUnknownTypes)
        {
          throw new InvalidOperationException(
            String.Format(CultureInfo.InvariantCulture, "Failed to create service instance! Service '{0}' is not registered with this factory.",
              id));
        }

        // << AUTO REGISTER >>
        if (id.Type == null)
        {
          throw new ArgumentException(
            String.Format(CultureInfo.InvariantCulture, "Failed to create service instance! '{0}' is not registered and auto-registering is not possible because no type has been specified.",
              uri));
        }

        if (id.Type.IsInterface)
        {
          throw new ArgumentException(
            String.Format(CultureInfo.InvariantCulture, "Failed to create service instance! '{0}' is not registered and auto-registering the type is not possible because it is an interface type.",
              uri));
        }

        Register(new ServiceFactoryRegistration { Id = id });
        _registrations.TryGetValue(uri, out registration);
        Assumes.NotNull(registration);
      }

      return CreateInstance(registration, args);
    }

    public IEnumerable<ServiceFactoryRegistration> Registrations
    {
      get { return _registrations.Values; }
    }

    public bool TryGetRegistration(ServiceId id, out ServiceFactoryRegistration registration)
    {
      return _registrations.TryGetValue(ToKey(id), out registration);
    }

    public void Register(ServiceFactoryRegistration registration)
    {
      // Overwrites any registration with the same key, and keys are compared without regard to
      // case.
      _registrations[ToKey(registration.Id)] = registration;
    }

    public void Unregister(ServiceId id)
    {
      _registrations.Remove(ToKey(id));
      // The log entry is written even when no registration existed.
      Log.Current.Info(LogFacilities.Services, String.Format(CultureInfo.InvariantCulture, "Removed registration for service uri '{0}'.", id));
    }

    public bool IsRegistered(string alias)
    {
      // Compares the raw string against the ToKey strings, ignoring case.
      return _registrations.ContainsKey(alias);
    }

    public bool IsRegistered(Type key)
    {
      return IsRegistered(ToKey(key));
    }

    private readonly Dictionary<string, ServiceFactoryRegistration> _registrations = new Dictionary<string, ServiceFactoryRegistration>(StringComparer.OrdinalIgnoreCase);

    private object CreateInstance(ServiceFactoryRegistration registration, object[] args)
    {
      if (registration.Creator == null)
      {
        // The delegate is built once and stored on the registration. So when no Constructor is
        // set, the argument list of the first call picks the constructor for all later calls.
        ConstructorInfo constructor = registration.Constructor ?? registration.GetConstructorForArgumentList(args);
        InstanceCreator creator = ReflectionTools.BuildInstanceCreator(constructor);
        registration.Creator = delegate(object s, IFactoryRegistration e, object[] a) { return creator(a); };
      }

      object result = registration.Creator(this, registration, args);

      // Each handler receives the current result and may replace it through Instance. The
      // registration's handler runs first, so the factory-wide event sees any replacement it made.
      if (registration.InstanceCreated != null)
      {
        var eventArgs = new FactoryInstanceCreatedEventArgs {
          Registration = registration,
          Arguments = args,
          Instance = result
        };
        registration.InstanceCreated(this, eventArgs);
        result = eventArgs.Instance;
      }

      if (InstanceCreated != null)
      {
        var eventArgs = new FactoryInstanceCreatedEventArgs {
          Registration = registration,
          Arguments = args,
          Instance = result
        };
        InstanceCreated(this, eventArgs);
        result = eventArgs.Instance;
      }

      return result;
    }

    private static string ToKey(ServiceId id)
    {
      return id.ToString();
    }
  }
}
