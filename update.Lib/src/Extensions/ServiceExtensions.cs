using System;
using System.Globalization;
using System.Linq;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Lib.Extensions
{
	/// <summary>
	/// A set of convenience extension methods for the <see cref="IServiceLocator"/> and <see cref="IServiceContainer"/> service types.
	/// </summary>
	public static class ServiceExtensions
	{
		/// <summary>
		/// Creates or returns an existing service previously created (based on the <see cref="ServiceCreationPolicy"/> requirement of the service) of the specified type.
		/// Throws an exception on failure instead of returning null.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <returns>The service or an exception on failure.</returns>
		[NotNull]
		public static T Create<T>([NotNull] this IServiceLocator services) where T : class
		{
			// typeof(T) is used as the ServiceId, so this resolves only the registration keyed by
			// that exact type.
			return services.Create<T>(typeof (T));
		}

		/// <summary>
		/// Creates or returns an existing service previously created (based on the <see cref="ServiceCreationPolicy"/> requirement of the service) of the specified type.
		/// Throws an exception on failure instead of returning null.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or an exception on failure.</returns>
		[NotNull]
		public static T Create<T>([NotNull] this IServiceLocator services, ServiceId id) where T : class
		{
			// Depending on the service's creation policy, this either builds a new instance or
			// returns one created earlier. Null means no registration fits.
			var obj = services.TryCreate(id);
			if (obj == null)
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to create service! Service container '{0}' found no suitable registration for service '{1}'.", services, id));
			// This is a direct cast. A registration of an incompatible type throws
			// InvalidCastException, not the NotSupportedException above.
			return (T) obj;
		}

		/// <summary>
		/// Creates or returns an existing service previously created (based on the <see cref="ServiceCreationPolicy"/> requirement of the service) of the specified type.
		/// Throws an exception on failure instead of returning null.
		/// </summary>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or an exception on failure.</returns>
		[NotNull]
		public static object Create([NotNull] this IServiceLocator services, ServiceId id)
		{
			// This is the untyped form of Create<T>(id). The result is returned as is, with no
			// type check.
			var obj = services.TryCreate(id);
			if (obj == null)
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to create service! Service container '{0}' found no suitable registration for service '{1}'.", services, id));
			return obj;
		}

		/// <summary>
		/// Creates or returns an existing service previously created (based on the <see cref="ServiceCreationPolicy"/> requirement of the service) of the specified type.
		/// Returns null on failure instead of throwing an exception.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static T TryCreate<T>([NotNull] this IServiceLocator services) where T : class
		{
			// `as` turns a service of the wrong type into null, so failure and type mismatch look
			// the same to the caller.
			return services.TryCreate(typeof (T)) as T;
		}

		/// <summary>
		/// Creates or returns an existing service previously created (based on the <see cref="ServiceCreationPolicy"/> requirement of the service) of the specified type.
		/// Becomes null on failure instead of throwing an exception.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static T TryCreate<T>([NotNull] this IServiceLocator services, ServiceId id) where T : class
		{
			// As above, a wrong type gives null here rather than throwing as Create<T> does.
			return services.TryCreate(id) as T;
		}

		/// <summary>
		/// Gets an instance of the specified service. This method will throw an exception if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <returns>The service or an exception on failure.</returns>
		[NotNull]
		public static T Get<T>([NotNull] this IServiceLocator services) where T : class
		{
			// Unlike TryCreate<T>, this is a direct cast. A wrong type throws InvalidCastException
			// before the null check is reached.
			var obj = (T) services.TryGet(typeof (T));
			// The message casts typeof(T) to ServiceId so that it formats the same way as the id
			// overloads.
			if (obj == null)
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to get service '{1}'! Service container '{0}' neither contains nor does it know how to create this service.", services, (ServiceId) typeof (T)));
			return obj;
		}

		/// <summary>
		/// Gets an instance of the specified service. This method will throw an exception if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or an exception on failure.</returns>
		[NotNull]
		public static T Get<T>([NotNull] this IServiceLocator services, ServiceId id) where T : class
		{
			// A wrong type throws InvalidCastException. Only a missing service reaches the
			// NotSupportedException below.
			var obj = (T) services.TryGet(id);
			if (obj == null)
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to get service '{1}'! Service container '{0}' neither contains nor does it know how to create this service.", services, id));
			return obj;
		}

		/// <summary>
		/// Gets an instance of the specified service. This method will throw an exception if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or an exception on failure.</returns>
		[NotNull]
		public static object Get([NotNull] this IServiceLocator services, ServiceId id)
		{
			// This is the untyped form, with no cast, so only a missing service throws.
			var obj = services.TryGet(id);
			if (obj == null)
				throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Failed to get service '{1}'! Service container '{0}' neither contains nor does it know how to create this service.", services, id));
			return obj;
		}

		/// <summary>
		/// Obtains an instance of the specified service. This method will return null if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static T TryGet<T>([NotNull] this IServiceLocator services) where T : class
		{
			// This is a direct cast, so a wrong type throws even though the method otherwise
			// returns null on failure.
			return (T) services.TryGet(typeof (T));
		}

		/// <summary>
		/// Obtains an instance of the specified service. This method will return null if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="creationPolicy">The service creation policy.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static T TryGet<T>([NotNull] this IServiceLocator services, ServiceCreationPolicy creationPolicy) where T : class
		{
			// Passes the caller's policy through. The returned value is cast directly, as in
			// TryGet<T>().
			return (T) services.TryGet(typeof (T), creationPolicy);
		}

		/// <summary>
		/// Obtains an instance of the specified service. This method will return null if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static T TryGet<T>([NotNull] this IServiceLocator services, ServiceId id) where T : class
		{
			// A missing service gives null, but a service of another type throws
			// InvalidCastException.
			return (T) services.TryGet(id);
		}

		/// <summary>
		/// Obtains an instance of the specified service. This method will return null if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static object TryGet([NotNull] this IServiceLocator services, ServiceId id)
		{
			// When the caller gives no policy, this overload fixes it to
			// ServiceCreationPolicy.AutoCreate.
			return services.TryGet(id, ServiceCreationPolicy.AutoCreate);
		}

		/// <summary>
		/// Obtains an instance of the specified service. This method will return null if this service container neither
		/// contains an instance of the specified type nor does it know how to create the service. This method is useful
		/// when you need to obtain a service only.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <param name="creationPolicy">The service creation policy.</param>
		/// <returns>The service or null on failure.</returns>
		[CanBeNull]
		public static T TryGet<T>([NotNull] this IServiceLocator services, ServiceId id, ServiceCreationPolicy creationPolicy) where T : class
		{
			// This is a direct cast, like the other typed TryGet overloads.
			return (T) services.TryGet(id, creationPolicy);
		}

		/// <summary>
		/// Composes the instance through the service container behind this locator: imports, Init and Load.
		/// </summary>
		public static void Compose([NotNull] this IServiceLocator services, [NotNull] object instance)
		{
			((IServiceContainer) services).Compose(instance);
		}

		/// <summary>
		/// Returns true when this service container contains a service of the specified type.
		/// </summary>
		/// <typeparam name="T">The type of the service.</typeparam>
		/// <param name="services">This service container.</param>
		public static bool Contains<T>(this IServiceContainer services) where T : class
		{
			// Checks only the registration keyed by typeof(T). Registrations under other
			// ServiceIds are not considered.
			return services.Contains(typeof (T));
		}

		#region Add
		/// <summary>
		/// Adds the specified instance to this service container. The service instance will be owned by the service container.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <param name="instance">The service instance.</param>
		public static void Add<T>(this IServiceContainer services, ServiceId id, T instance)
		{
			// The container is marked as owner of the instance, so callers should leave the
			// instance's lifetime to the container.
			services.Add(new Service { Id = id, Instance = instance, OwnedBy = ServiceOwnership.Container });
		}

		/// <summary>
		/// Adds the specified instance to this service container. The service instance will be owned by the service container.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="instance">The service instance.</param>
		public static void Add<T>(this IServiceContainer services, T instance)
		{
			// The id is the compile-time type T, not the runtime type. Passing a Derived typed as
			// Base registers it under Base.
			services.Add(new Service { Id = typeof (T), Instance = instance, OwnedBy = ServiceOwnership.Container });
		}

		/// <summary>
		/// Adds a synthetic service to this service container. On request, every time a service is accessed, the service creator '<paramref name="creator"/>' is invoked to build an instance of the service.
		/// </summary>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <param name="creator">The constructor of the service instance.</param>
		public static void Add(this IServiceContainer services, ServiceId id, ServiceCreator creator)
		{
			// The service holds only a creator, with no instance or ownership. Building is left to
			// the creator each time the service is accessed.
			services.Add(new Service { Id = id, Creator = creator });
		}

		/// <summary>
		/// Adds a synthetic service of type '<typeparamref name="T"/>' to this service container by automatically determining the default constructor required to build an instance of type <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		public static void Add<T>(this IServiceContainer services) where T : class
		{
			// The service has neither instance nor creator. The container builds T on its own when
			// asked.
			services.Add(new Service { Id = typeof (T) });
		}

		/// <summary>
		/// Adds a synthetic service of type '<paramref name="id"/>' to this service container by automatically determining the default constructor required to build an instance of the service.
		/// </summary>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		public static void Add(this IServiceContainer services, ServiceId id)
		{
			// Like Add<T>() but keyed by an arbitrary id, with nothing else set.
			services.Add(new Service { Id = id });
		}

		/// <summary>
		/// Adds a synthetic service to this service container. On request, every time a service is accessed, the service creator '<paramref name="creator"/>' is invoked to build an instance of the service.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="creator">The constructor of the service instance.</param>
		public static void Add<T>(this IServiceContainer services, ServiceCreator creator)
		{
			// The creator is registered under typeof(T). It is not checked here that the creator
			// actually produces a T.
			services.Add(new Service { Id = typeof (T), Creator = creator });
		}

		/// <summary>
		/// Tries to add a synthetic service of type '<typeparamref name="T"/>' to this service container by automatically determining the default constructor required to build an instance of type <typeparamref name="T"/>. This method will return false on failure (e.g. when a service of the given type is already contained)
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		public static bool TryAdd<T>(this IServiceContainer services) where T : class
		{
			// Failure, such as a type already present, is reported through the return value
			// instead of an exception.
			return services.TryAdd(new Service { Id = typeof (T) });
		}

		/// <summary>
		/// Tries to add the specified instance to this service container. The service instance will be owned by the service container. This method will return false on failure (e.g. when a service of the given type is already contained).
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="instance">The service instance.</param>
		public static bool TryAdd<T>(this IServiceContainer services, T instance) where T : class
		{
			// The id is again the compile-time type T. The container owns the instance when the
			// add succeeds.
			return services.TryAdd(new Service { Id = typeof (T), Instance = instance, OwnedBy = ServiceOwnership.Container });
		}

		/// <summary>
		/// Tries to add the specified instance to this service container. The service instance will be owned by the service container. This method will return false on failure (e.g. when a service of the given type is already contained).
		/// </summary>
		/// <param name="services">This service container.</param>
		/// <param name="serviceType">The service type.</param>
		/// <param name="instance">The service instance.</param>
		public static bool TryAdd(this IServiceContainer services, Type serviceType, object instance)
		{
			// serviceType becomes the id as given. This code does not check that instance is of
			// that type.
			return services.TryAdd(new Service { Id = serviceType, Instance = instance, OwnedBy = ServiceOwnership.Container });
		}

		/// <summary>
		/// Tries to add a synthetic service to this service container. On request, every time a service is accessed, the service creator '<paramref name="creator"/>' is invoked to build an instance of the service. This method will return false on failure (e.g. when a service of the given type is already contained).
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="creator">The constructor of the service instance.</param>
		public static bool TryAdd<T>(this IServiceContainer services, ServiceCreator creator) where T : class
		{
			// Registers a creator under typeof(T). It returns false rather than throwing when the
			// add is refused.
			return services.TryAdd(new Service { Id = typeof (T), Creator = creator });
		}

		/// <summary>
		/// Adds the specified instance to this service container embedding the service in the given <see cref="ServiceScope"/>.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="instance">The service instance.</param>
		/// <param name="scope">The service scope.</param>
		public static void AddToScope<T>(this IServiceContainer services, ServiceScope scope, T instance)
		{
			// OwnedBy is not set here, unlike Add<T>(instance), so ownership is whatever Service
			// defaults to.
			services.Add(new Service { Instance = instance, Id = typeof (T), Scope = scope });
		}

		/// <summary>
		/// Adds a synthetic service to this service container. On request, every time a service is accessed, the service creator '<paramref name="creator"/>' is invoked to build an instance of the service.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="scope">The service scope.</param>
		/// <param name="creator">The constructor of the service instance.</param>
		public static void AddToScope<T>(this IServiceContainer services, ServiceScope scope, ServiceCreator creator)
		{
			// Scope is set, but ownership and instance are left unset, so every instance comes
			// from the creator.
			services.Add(new Service { Creator = creator, Id = typeof (T), Scope = scope });
		}
		#endregion

		/// <summary>
		/// Removes the service of type '<typeparamref name="T"/>' from this service container. This method will return false on failure (e.g. when no service of the given type is found).
		/// </summary>
		/// <typeparam name="T">The service type.</typeparam>
		/// <param name="services">This service container.</param>
		public static bool Remove<T>(this IServiceContainer services)
		{
			// Only the registration keyed by typeof(T) is targeted. Services added under a custom
			// ServiceId are not affected.
			return services.Remove(typeof (T));
		}

		/// <summary>
		/// Explicitly sets the service instance in this service container that came into being as the result of a service activity. The activity can be the result of a request made by any consumer obtaining this service instance instance.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="instance">The service instance.</param>
		public static void Set<T>(this IServiceContainer services, T instance) where T : class
		{
			// Goes through Set instead of Add, with the same Service shape as Add<T>(instance),
			// including container ownership.
			services.Set(new Service { Id = typeof (T), Instance = instance, OwnedBy = ServiceOwnership.Container });
		}

		/// <summary>
		/// Explicitly sets the service instance in this service container that came into being as the result of a service activity. The activity can be the result of a request made by any consumer obtaining this service instance instance.
		/// </summary>
		/// <typeparam name="T">The type of the service instance.</typeparam>
		/// <param name="services">This service container.</param>
		/// <param name="id">The service identifier.</param>
		/// <param name="instance">The service instance.</param>
		public static void Set<T>(this IServiceContainer services, ServiceId id, T instance) where T : class
		{
			// The explicit id is used as the key instead of typeof(T). The container owns the
			// instance.
			services.Set(new Service { Id = id, Instance = instance, OwnedBy = ServiceOwnership.Container });
		}
	}
}
