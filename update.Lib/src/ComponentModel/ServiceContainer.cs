/*
 * Holds services keyed by id string in a chain of containers, and creates and composes them on
 * demand through an IServiceFactory found in that chain. A lookup searches this container and then
 * its ServiceContainer parents. On a miss with the Create policy, it asks the factory for a
 * registration and picks the container whose scopes match the registration's scope. It stores a
 * placeholder there and builds the instance while holding that placeholder's monitor. Composing
 * fills [Import] properties, then calls Init, Load and the registration's InstanceComposed
 * callback. Ending a scope or disposing disposes instances whose OwnedBy is None and clears them
 * from their entries, so a later lookup builds them again.
 */
#region Using Directives
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

#endregion
namespace update.Lib.ComponentModel
{
	internal sealed class ServiceContainer
		: IServiceContainer
	{
		#region Private Variables

		/// <summary>
		/// Per-type cache of [Import] properties, used only in enterprise mode. It is static, so
		/// all containers share it, and it is guarded by its own lock. A type with no imports is
		/// stored as null.
		/// </summary>
		private static readonly Dictionary<Type, IList<ImportedProperty>> _importedPropertiesTypeMap
			= new Dictionary<Type, IList<ImportedProperty>>();
		/// <summary>
		/// This flag is static, so SetEnterpriseMode on any one container switches import caching
		/// and id-string reuse for every container in the process.
		/// </summary>
		private static bool _isEnterprise = false;

		private bool _disposed;

		private IServiceContainer _parent;
		private IServiceFactory _factory;
		/// <summary>
		/// Keyed by ServiceId.ToString() with ordinal comparison, so two ids that render to the
		/// same string share one slot. Every change to it happens under a lock on this dictionary,
		/// and it is set to null on dispose.
		/// </summary>
		private Dictionary<string, Service> _services = new Dictionary<string, Service>(StringComparer.Ordinal);
		/// <summary>
		/// Scopes this container answers for; GetContainerForScopeOrNull chooses a container by
		/// testing these.
		/// </summary>
		private ISet<ServiceScope> _scopes = new HashSet<ServiceScope>();
		/// <summary>
		/// Static fallback for imports that no container in the chain can supply.
		/// </summary>
		private static readonly Dictionary<ServiceId, object> _exports = new Dictionary<ServiceId, object>();
		/// <summary>
		/// The container's own scope; services added with ServiceScope.None inherit it in OnAdd.
		/// </summary>
		private ServiceScope _scope;

		#endregion

		#region Constructors
		/// <overloads>
		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="ServiceContainer"/> class.
		/// </summary>
		/// </overloads>
		/// <param name="scope">The service scope.</param>
		public ServiceContainer(ServiceScope scope)
			: this((IServiceLocator)null, scope)
		{
		}

		/// <overloads>
		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="ServiceContainer"/> class.
		/// </summary>
		/// </overloads>
		public ServiceContainer()
			: this((IServiceLocator)null, ServiceScope.None)
		{
		}

		/// <overloads>
		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="ServiceContainer"/> class.
		/// </summary>
		/// </overloads>
		/// <param name="parent">The parent service locator.</param>
		public ServiceContainer(IServiceLocator parent)
			: this(parent, ServiceScope.None)
		{
		}

		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="ServiceContainer"/> class.
		/// </summary>
		/// <param name="parent">The parent service locator.</param>
		/// <param name="scope">The service scope to set.</param>
		public ServiceContainer(IServiceLocator parent, ServiceScope scope)
		{
			// The cast throws InvalidCastException if parent does not also implement
			// IServiceContainer; a null parent passes through and makes this a root container.
			_parent = (IServiceContainer)parent;
			_scope = scope;

			// A container built with a scope registers that scope among its own, so factory
			// services of that scope are stored here.
			if (_scope != ServiceScope.None)
			{
				BeginScope(scope);
			}
		}

		#endregion

		#region IsDisposed Property

		/// <summary>
		/// Gets a value indicating whether the service container is disposed.
		/// </summary>
		/// <value>true, if the service container is disposed; otherwise, false.</value>
		public bool IsDisposed
		{
			get { return _disposed; }
		}

		#endregion

		#region ServiceFactory Property

		private IServiceFactory Factory
		{
			get
			{
				// Double-checked lazy lookup of the factory through the chain. While no factory is
				// found, the field stays null, and every access takes the lock and searches again.
				var result = _factory;
				if (result == null)
				{
					lock (this)
					{
						if (_factory == null)
						{
							_factory = this.TryGet<IServiceFactory>();
						}
						result = _factory;
					}
				}
				return result;
			}
		}
		#endregion
		#region MeAndMyParents Property

		private IEnumerable<ServiceContainer> MeAndMyParents
		{
			get
			{
				// Lazy sequence: this container first, then each ServiceContainer ancestor. The
				// walk stops at a parent of another type and throws on reaching a disposed parent,
				// so FirstOrDefault only pays for as far as it looks.
				yield return this;
				var parent = _parent as ServiceContainer;
				while (parent != null)
				{
					if (parent._disposed)
					{
						throw new ObjectDisposedException(parent.GetType().FullName);
					}
					yield return parent;
					parent = parent._parent as ServiceContainer;
				}
			}
		}

		#endregion

		#region Dispose Method

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region TryGet Method

		public object TryGet(ServiceId serviceId, ServiceCreationPolicy creationPolicy)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			Service service = null;
			ServiceContainer obtainer = null;

			// Both branches search the chain the same way; enterprise mode only renders the id
			// string once instead of once per container visited.
			if (_isEnterprise)
			{
				var serviceIdAsString = serviceId.ToString();
				obtainer = MeAndMyParents.FirstOrDefault(c =>
				{
					lock (c._services)
					{
						return c._services.TryGetValue(serviceIdAsString, out service);
					}
				});

			}
			else
			{
				obtainer = MeAndMyParents.FirstOrDefault(c =>
				{
					lock (c._services)
					{
						return c._services.TryGetValue(serviceId.ToString(), out service);
					}
				});
			}

			// The id is not registered anywhere in the chain, so only the Create policy goes on to
			// the factory.
			if (service == null)
			{
				return (creationPolicy == ServiceCreationPolicy.Create) ? CreateAndComposeInstance(serviceId) : null;
			}

			Assumes.NotNull(obtainer);

			// A $local service found in an ancestor is not shared. The caller gets its own
			// instance, created for this container, or null.
			if (service.Scope == (ServiceScope)"$local" && obtainer != this)
			{
				return (creationPolicy == ServiceCreationPolicy.Create) ? CreateAndComposeInstance(serviceId) : null;
			}

			object result = service.Instance;

			// The service is registered but not built: either a placeholder, or one whose instance
			// was cleared by a scope end or disposal. It is built in the container that holds it,
			// not the one asked. Any policy other than NoCreate builds it here.
			if (result == null && creationPolicy != ServiceCreationPolicy.NoCreate)
			{
				result = obtainer.CreateAndComposeInstance(service);
			}
			return result;
		}
		#endregion
		#region TryCreate Method

		/// <summary>
		/// Builds a fresh, composed instance through the factory in the container that owns the
		/// registration's scope, without storing it, so repeated calls return new objects. Returns
		/// null when there is no factory, no registration, or no container holding the scope.
		/// </summary>
		public object TryCreate(ServiceId serviceId)
		{
			var factory = this.Factory;
			if (factory == null)
			{
				return null;
			}

			ServiceFactoryRegistration registration;
			if (!factory.TryGetRegistration(serviceId, out registration))
			{
				return null;
			}

			var scope = registration.Scope;
			var scopeContainer = this;
			// $local and $transient registrations build in this container; any other scope must be
			// held by this container or one of its ancestors.
			if (scope != (ServiceScope)"$local" && scope != (ServiceScope)"$transient")
			{
				scopeContainer = GetContainerForScopeOrNull(scope);
				if (scopeContainer == null)
				{
					return null;
				}
			}

			object instance = scopeContainer.CreateInstanceWithFactory(registration);
			scopeContainer.Compose(instance, registration);
			return instance;
		}
		#endregion
		#region Compose Method

		public void Compose([NotNull] object instance)
		{
			Compose(instance, null);
		}

		#endregion
		#region SetEnterpriseMode Method

		/// <summary>
		/// <note type="tip">This method can be useful in ASP.NET for web gardening scenarios.</note>
		/// </summary>
		public void SetEnterpriseMode()
		{
			if (_disposed)
			{
				return;
			}

			// Ignored after disposal. No member of this class resets the flag.
			_isEnterprise = true;
		}

		#endregion

		#region Disposing Event

		/// <summary>
		/// Occurs when the service container is disposing.
		/// </summary>
		public event EventHandler Disposing;

		#endregion

		#region Parent Property

		/// <summary>
		/// Gets the parent service locator.
		/// </summary>
		/// <value>The parent service locator.</value>
		public IServiceContainer Parent
		{
			get { return _parent; }
		}

		#endregion

		#region Contains Method

		/// <summary>
		/// <overloads>
		/// <summary>
		/// Determines whether the <see cref="IServiceContainer"/> contains the service.
		/// </summary>
		/// </overloads>
		/// <summary>
		/// Determines whether the <see cref="IServiceContainer"/> contains the specified <see cref="ServiceId"/>.
		/// </summary>
		/// <param name="serviceId">The service ID.</param>
		/// <returns>
		/// <c>true</c> if service container contains the specified type; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(ServiceId serviceId)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}
			// Looks only at this container, not at its parents.
			return _services.ContainsKey(serviceId.ToString());
		}

		#endregion
		#region Add Method

		/// <summary>
		/// <overloads>
		/// <summary>
		/// Adds a new instance or service factory to the service container.
		/// </summary>
		/// </overloads>
		/// <summary>
		/// Adds a service to the container.
		/// </summary>
		/// <param name="service">The service.</param>
		public void Add(Service service)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}
			Requires.NotNull(service, "service");

			lock (_services)
			{
				var key = service.Id.ToString();
				// Duplicates are detected by id string, so replacing an existing registration has
				// to go through Set.
				if (_services.ContainsKey(key))
				{
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
						"Failed to add service! Service '{0}' already exists in the service container.", service));
				}
				// OnAdd runs before the service is stored, so it enters the dictionary with its
				// scope already filled in.
				OnAdd(service);
				_services.Add(key, service);
			}
		}


		/// <summary>
		/// Adds a service to the container.
		/// </summary>
		/// <param name="service">The service.</param>
		public bool TryAdd(Service service)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}
			Requires.NotNull(service, "service");

			lock (_services)
			{
				var key = service.Id.ToString();
				if (_services.ContainsKey(key))
				{
					return false;
				}
				OnAdd(service);
				_services.Add(key, service);
				return true;
			}
		}
		#endregion

		#region Set Method

		/// <summary>
		/// <overloads>
		/// <summary>
		/// Overwrites or adds a new ServiceContainer instance or service factory.
		/// </summary>
		/// </overloads>
		/// <summary>
		/// Sets the specified service.
		/// </summary>
		/// <param name="service">The service.</param>
		public void Set(Service service)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}
			Requires.NotNull(service, "service");

			lock (_services)
			{
				SetNoLock(service);
			}
		}

		#endregion
		#region TrySet Method
		public bool TrySet(ServiceId serviceId, object instance)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			lock (_services)
			{
				var key = serviceId.ToString();
				Service service;
				// Only replaces the instance of an existing registration; an unknown id returns
				// false and registers nothing.
				if (!_services.TryGetValue(key, out service))
				{
					return false;
				}
				else
				{
					if (service.Instance == instance)
					{
						return true;
					}

					// The old instance is disposed, if the container owns it and it is
					// IDisposable, before the new one is stored. The new instance keeps the
					// entry's existing OwnedBy value.
					DisposeService(service, DefaultDisposer);

					service.Instance = instance;

					return true;
				}
			}
		}
		#endregion

		#region Remove Method

		/// <overloads>
		/// <summary>
		/// Removes a service or service factory from the container.
		/// </summary>
		/// </overloads>
		/// <summary>
		/// Removes the service with the specified <paramref name="serviceId"/> from the container.
		/// </summary>
		/// <param name="serviceId">The service ID.</param>
		public bool Remove(ServiceId serviceId)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			// Detach removes the entry without disposing it; Remove then disposes the instance the
			// container owned.
			var service = Detach(serviceId);
			if (service == null)
			{
				return false;
			}

			DisposeService(service, DefaultDisposer);
			return true;
		}


		/// <summary>
		/// Removes and returns the service with the specified <paramref name="serviceId"/> from the container.
		/// </summary>
		/// <param name="serviceId">The service ID.</param>
		public Service Detach(ServiceId serviceId)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			Service result;

			lock (_services)
			{
				var key = serviceId.ToString();
				if (!_services.TryGetValue(key, out result))
				{
					return null;
				}

				_services.Remove(key);
			}

			return result;
		}

		#endregion

		#region BeginScope Method

		/// <overloads>
		/// <summary>
		/// Scopes.
		/// </summary>
		/// </overloads>
		/// <summary>
		/// Begins the scope.
		/// </summary>
		/// <param name="scope">The scope.</param>
		public void BeginScope(ServiceScope scope)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			// The requested scope must match the container's own scope, tested with the requested
			// scope's IsMatch.
			if (!scope.IsMatch(_scope))
			{
				throw new InvalidOperationException(string.Format("Cannot begin scope {0} in service container {1}!", scope, _scope));
			}
			_scopes.Add(scope);
		}
		#endregion
		#region EndScope Method

		public void EndScope(ServiceScope scope, Action<IDisposable> disposer = null)
		{
			if (_disposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}

			// Removes every held scope that matches, using a ToArray snapshot because the set is
			// changed inside the loop. Services whose scope matches are disposed and cleared but
			// stay registered, so the next lookup rebuilds them.
			foreach (var s in _scopes.Where(s => s.IsMatch(scope)).ToArray())
			{
				_scopes.Remove(s);
			}

			// A disposer supplied by the caller replaces the default Dispose call, for instances
			// the client disposes itself.
			DisposeServices(scope, disposer ?? DefaultDisposer);
		}
		#endregion
		#region HasScope Method

		/// <summary>
		/// Determines whether the container has the specified scope.
		/// </summary>
		/// <param name="scope">The scope.</param>
		/// <returns>
		/// 	<c>true</c> if the container has the specified scope; otherwise, <c>false</c>.
		/// </returns>
		public bool HasScope(ServiceScope scope)
		{
			// True on exact membership, or when the given scope's IsMatch accepts a held scope;
			// IsInScope below tests in the opposite direction.
			return _scopes.Contains(scope) || _scopes.Any(scope.IsMatch);
		}

		#endregion
		#region IsInScope Method

		/// <summary>
		/// Determines whether the container is in the specified scope.
		/// </summary>
		/// <param name="scope">The scope.</param>
		/// <returns>
		/// 	<c>true</c> if the container is in the specified scope; otherwise, <c>false</c>.
		/// </returns>
		public bool IsInScope(ServiceScope scope)
		{
			// Same as HasScope, except that each held scope's IsMatch is called with the given
			// scope.
			return _scopes.Contains(scope) || _scopes.Any(s => s.IsMatch(scope));
		}

		#endregion
		#region CloneTo Method

		/// <summary>
		/// Copies only services whose instance implements ICloneToServiceContainer. The list skips
		/// an instance registered under several ids, so it is cloned once. This assumes a cloneable
		/// service's registration, when present, is a ServiceFactoryRegistration, or the cast fails.
		/// </summary>
		public void CloneTo(IServiceContainer target)
		{
			lock (_services)
			{
				var list = new List<object>();
				foreach (var service in _services.Values)
				{
					lock (service)
					{
						var cloneable = service.Instance as ICloneToServiceContainer;
						if (cloneable == null)
						{
							continue;
						}
						if (list.Contains(cloneable))
						{
							continue;
						}
						list.Add(cloneable);
						// The clone's instance is replaced with what the cloneable produces for
						// the target.
						var cloned = (Service)service.Clone();
						cloned.Instance = cloneable.CloneTo(target);
						target.Add(cloned);

						var registration = (ServiceFactoryRegistration)cloned.Registration;
						if (registration != null && registration.InstanceComposed != null)
						{
							var args = new FactoryInstanceCreatedEventArgs
							{
								Instance = cloned.Instance,
								Registration = registration
							};
							// The callback is raised with this container as sender, not the
							// target.
							registration.InstanceComposed(this, args);
						}
					}
				}
			}
		}
		#endregion
		#region ToString Method

		public override string ToString()
		{
			// Shows the scope name for a scoped container, otherwise the type name.
			return (_scope != ServiceScope.None) ? _scope.ToString() : base.ToString();
		}
		#endregion

		#region SetNoLock Method

		/// <summary>
		/// The caller must hold the _services lock. Setting the same Service object again does
		/// nothing. A different Service with a different instance disposes the old instance first,
		/// while one sharing the same instance leaves it alive.
		/// </summary>
		private void SetNoLock(Service service)
		{
			var key = service.Id.ToString();
			Service serviceToReplace;
			if (_services.TryGetValue(key, out serviceToReplace))
			{
				if (serviceToReplace == service)
				{
					return;
				}

				if (serviceToReplace.Instance != service.Instance)
				{
					DisposeService(serviceToReplace, DefaultDisposer);
				}
			}
			OnAdd(service);
			_services[key] = service;
		}

		#endregion
		#region OnAdd Method

		private void OnAdd(Service service)
		{
			if (service.Scope == ServiceScope.None)
			{
				service.Scope = _scope;
			}
		}

		#endregion
		#region CreateAndComposeInstance Methods

		private object CreateAndComposeInstance(Service service)
		{
			// Holding the service's monitor serialises creation. Another thread waits and then
			// finds Instance already set. The same thread re-entering (the monitor is reentrant)
			// sees CreationPending, which the placeholder path set, and reports a circular
			// dependency.
			lock (service)
			{
				var serviceId = service.Id;

				if (service.Instance != null)
				{
					return service.Instance;
				}

				if (service.CreationPending)
				{
					throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture,
						"Failed to get services '{0}'! A circular dependency between services was detected.", serviceId));
				}

				var registration = (ServiceFactoryRegistration)service.Registration;

				// An explicit Creator delegate takes precedence over the factory. Otherwise the
				// service's own registration is used, or one looked up by id.
				if (service.Creator != null)
				{
					service.Instance = service.Creator(this, service.Id.Type);
				}
				else if (Factory != null)
				{
					if ((registration != null) || Factory.TryGetRegistration(serviceId, out registration))
					{
						service.Instance = CreateInstanceWithFactory(registration);
					}
				}
				if (service.Instance != null)
				{
					// A newly built instance is marked as owned by the container, so ending its
					// scope or disposing the container will dispose it.
					service.OwnedBy = ServiceOwnership.None;
					Compose(service.Instance, registration);
				}
				// Returns null when neither a creator nor a factory registration can build the
				// service.
				return service.Instance;
			}
		}

		private object CreateAndComposeInstance(ServiceId serviceId)
		{
			if (typeof(IServiceFactory) == serviceId.Type)
			{
				// don't create service factories without service factory along the way!
				return null;
			}

			var factory = Factory;
			if (factory == null)
			{
				return null;
			}

			ServiceFactoryRegistration registration;
			if (!factory.TryGetRegistration(serviceId, out registration))
			{
				return null;
			}

			var scope = registration.Scope;
			var scopeContainer = this;
			if (scope != (ServiceScope)"$local" && scope != (ServiceScope)"$transient")
			{
				scopeContainer = GetContainerForScopeOrNull(scope);
				if (scopeContainer == null)
				{
					return null;
				}
			}

			// Transient: each request gets a new composed instance, which is never stored in any
			// container.
			if (scope == (ServiceScope)"$transient")
			{
				object transientInstance = scopeContainer.CreateInstanceWithFactory(registration);
				scopeContainer.Compose(transientInstance, registration);
				return transientInstance;
			}

			Service service = null;
			var gotLock = false;
			try
			{
				// Reserves a slot in the scope container. Under the dictionary lock, it either
				// stores a new placeholder with CreationPending set or finds the existing entry,
				// then tries for one second to take that entry's monitor. On timeout the
				// dictionary lock is released and the loop retries, so a thread building another
				// service in the same container is not blocked meanwhile.
				while (!gotLock)
				{
					lock (scopeContainer._services)
					{
						if (!scopeContainer._services.TryGetValue(serviceId.ToString(), out service))
						{
							service = new Service
							{
								Instance = null,
								Id = serviceId,
								Registration = registration,
								Scope = scope,
								OwnedBy = ServiceOwnership.None,
								CreationPending = true
							};
							// The placeholder is new and no other thread has seen it, so this
							// normally succeeds at once. It is stored only after its monitor is
							// held, so no other thread can build it first.
							Monitor.TryEnter(service, 1000, ref gotLock);
							if (!gotLock)
							{
								continue;
							}

							scopeContainer.SetNoLock(service);
						}
						else
						{
							Monitor.TryEnter(service, 1000, ref gotLock);
						}
					}
				}

				// The thread that held the entry first may already have built it.
				var instance = service.Instance;
				if (instance != null)
				{
					return instance;
				}

				try
				{
					// CreationPending is cleared even when construction throws, which leaves a
					// placeholder with no instance that the next request builds again.
					instance = scopeContainer.CreateInstanceWithFactory(registration);
					service.Instance = instance;
				}
				finally
				{
					service.CreationPending = false;
				}
				// Composition runs after the instance is stored, so an import that leads back to
				// this service gets the stored instance instead of a new one.
				scopeContainer.Compose(instance, registration);
				return instance;
			}
			finally
			{
				// gotLock only becomes true once a monitor was taken, so this block never exits a
				// monitor it does not hold.
				if (gotLock)
				{
					Monitor.Exit(service);
				}
			}
		}


		/// <summary>
		/// Runs in the container it is called on, so constructor dependencies resolve from that
		/// container's chain.
		/// </summary>
		private object CreateInstanceWithFactory(IFactoryRegistration registration)
		{
			object[] parameters = null;
			if (registration.Constructor != null)
			{
				var parametersInfo = registration.Constructor.GetParameters();
				parameters = new object[parametersInfo.Length];
				for (var i = 0; i < parametersInfo.Length; i++)
				{
					var parameterType = parametersInfo[i].ParameterType;
					// Each constructor parameter is filled by type: the container itself for the
					// locator types, the registration id for ServiceId, and otherwise a lookup
					// with the Create policy, which yields null when nothing supplies it.
					if (parameterType == typeof(IServiceLocator) || parameterType == typeof(IServiceContainer))
					{
						parameters[i] = this;
					}
					else if (parameterType == typeof(ServiceId))
					{
						parameters[i] = registration.Id;
					}
					else
					{
						parameters[i] = TryGet(parameterType, ServiceCreationPolicy.Create);
					}
				}
			}

			// Without a constructor in the registration, the factory is called with the id alone.
			return (parameters == null) ? Factory.CreateInstance(registration.Id)
				: Factory.CreateInstance(registration.Id, parameters);
		}
		#endregion
		#region Dispose Method

		private void Dispose(bool disposing)
		{
			if (!disposing)
			{
				return;
			}
			// A second call does nothing.
			if (_disposed)
			{
				return;
			}

			// Disposing is raised first, while services and the parent are still reachable.
			if (Disposing != null)
			{
				Disposing(this, EventArgs.Empty);
			}

			if (_services != null)
			{
				// Every service is disposed, whatever its scope, before the dictionary is dropped.
				// Afterwards, members guarded by _disposed throw ObjectDisposedException.
				DisposeServices(ServiceScope.None, DefaultDisposer);

				_services.Clear();
				_services = null;
			}

			_factory = null;
			_scopes = null;
			_parent = null;

			_disposed = true;
		}

		#endregion

		#region GetContainerForScopeOrNull Method

		private ServiceContainer GetContainerForScopeOrNull(ServiceScope scope)
		{
			// Walks up from this container to the first ServiceContainer ancestor holding a
			// matching scope; null means the scope is not active anywhere in this chain.
			var container = this;
			while (container != null)
			{
				if (container.HasScope(scope))
				{
					return container;
				}
				container = container._parent as ServiceContainer;
			}

			return null;
		}

		#endregion
		#region DisposeServices Method

		private void DisposeServices(ServiceScope scope, Action<IDisposable> disposer)
		{
			// ServiceScope.None selects every service; the ToArray snapshot keeps the enumeration
			// valid while instances are cleared.
			foreach (var s in (scope == ServiceScope.None) ? _services.Values.ToArray()
				: _services.Values.Where(s => s.Scope.IsMatch(scope)).ToArray())
			{
				DisposeService(s, disposer);
			}
		}
		#endregion
		#region Compose Method

		private void Compose(object instance, ServiceFactoryRegistration registration)
		{
			if (instance == null)
			{
				throw new ArgumentNullException("instance");
			}

			// Imports are set before Init, so Init and Load already see their dependencies.
			var instanceType = instance.GetType();
			if (_isEnterprise)
			{
				EnterpriseSetInstanceImportProperties(instance, instanceType);
			}
			else
			{
				SetInstanceImportProperties(instance, instanceType);
			}

			var initable = instance as IInitable;
			if (initable != null)
			{
				try
				{
					initable.Init(this);
				}
				catch (Exception ex)
				{
					// Failures are logged and then rethrown to the caller.
					Log.Current.Error(LogFacilities.Services, "Failed to initialize service.", ex);
					throw;
				}
			}

			var loadable = instance as IInitLoadAndDisposableService;
			if (loadable != null)
			{
				try
				{
					loadable.Load();
				}
				catch (Exception ex)
				{
					Log.Current.Error(LogFacilities.Services, "Failed to load service.", ex);
					throw;
				}
			}

			if ((registration != null) && registration.InstanceComposed != null)
			{
				var args = new FactoryInstanceCreatedEventArgs
				{
					Instance = instance,
					Registration = registration
				};
				registration.InstanceComposed(this, args);
			}
		}

		private void SetInstanceImportProperties(object instance, IReflect type)
		{
			// Reflects over public and non-public instance properties on every call; the
			// enterprise variant caches the result per type.
			var properties = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

			foreach (var property in properties)
			{
				var attribute = property.GetCustomAttributes(typeof(ImportAttribute), true).FirstOrDefault() as ImportAttribute;

				if (attribute == null)
				{
					continue;
				}

				var serviceId = attribute.ServiceId;
				// An [Import] with an empty id imports by the property's declared type.
				if (serviceId.Name == null && serviceId.Type == null)
				{
					serviceId = property.PropertyType;
				}

				object importedInstance;

				if (serviceId.Type == typeof(IServiceLocator) || serviceId.Type == typeof(IServiceContainer))
				{
					// Imports of the locator types receive this container instead of a lookup
					// result.
					importedInstance = this;
				}
				else
				{
					importedInstance = TryGet(serviceId, ServiceCreationPolicy.Create);
					if (importedInstance == null)
					{
						// Falls back to the static exports. When neither source supplies a value,
						// the property is set to null.
						_exports.TryGetValue(serviceId, out importedInstance);
					}
				}
				property.SetValue(instance, importedInstance, null);
			}
		}

		private void EnterpriseSetInstanceImportProperties(object instance, Type type)
		{
			IList<ImportedProperty> importedProperties;
			lock (_importedPropertiesTypeMap)
			{
				if (!_importedPropertiesTypeMap.TryGetValue(type, out importedProperties))
				{
					foreach (var property in type.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public))
					{
						var import = property.GetCustomAttributes(typeof(ImportAttribute), true).FirstOrDefault() as ImportAttribute;
						if (import == null)
						{
							continue;
						}

						var serviceId = import.ServiceId;
						if (serviceId.Name == null && serviceId.Type == null)
						{
							serviceId = property.PropertyType;
						}
						if (importedProperties == null)
						{
							importedProperties = new List<ImportedProperty>();
						}
						importedProperties.Add(new ImportedProperty
						{
							Property = property,
							ServiceId = serviceId
						});
					}
					// Null is stored for types with no imports as well, so the scan runs only once
					// per type. The lock covers only the cache, not the setting of properties.
					_importedPropertiesTypeMap[type] = importedProperties;
				}
			}

			if (importedProperties == null)
			{
				return;
			}

			foreach (var importedProperty in importedProperties)
			{
				var property = importedProperty.Property;
				var serviceId = importedProperty.ServiceId;
				object importedInstance;

				if (serviceId.Type == typeof(IServiceLocator) || serviceId.Type == typeof(IServiceContainer))
				{
					importedInstance = this;
				}
				else
				{
					importedInstance = TryGet(serviceId, ServiceCreationPolicy.Create);
					if (importedInstance == null)
					{
						_exports.TryGetValue(serviceId, out importedInstance);
					}
				}

				property.SetValue(instance, importedInstance, null);
			}
		}
		#endregion
		#region DisposeService Method

		private static void DisposeService(Service service, Action<IDisposable> disposer)
		{
			// Nothing to do for a service that was never built.
			if (service.Instance == null)
			{
				return;
			}

			try
			{
				// Instances owned elsewhere are not disposed, but the finally still clears
				// Instance for every service that gets past the null check.
				if (service.OwnedBy != ServiceOwnership.None)
				{
					return;
				}

				var disposable = service.Instance as IDisposable;
				if (disposable == null)
				{
					return;
				}

				if (disposer != null)
				{
					// some services may be disposed by the client,
					// not by the DIM, for example ServiceFactoryServiceContainer
					disposer(disposable);
					return;
				}

				disposable.Dispose();
			}
			finally
			{
				service.Instance = null;
			}
		}

		private static void DefaultDisposer(IDisposable disposable)
		{
			disposable.Dispose();
		}
		#endregion

		#region Exports Property
		/// <summary>
		/// Gets the exports. The exports are available to all service containers.
		/// </summary>
		/// <value>The exports.</value>
		[NotNull]
		public static IDictionary<ServiceId, object> Exports
		{
			// A shared static dictionary, read as the last fallback for imports; entries added
			// here are visible to every container.
			get { return _exports; }
		}

		#endregion

		#region ImportedProperty Class

		/// <summary>
		/// Cached pairing of an import property with the service id it resolves to.
		/// </summary>
		private sealed class ImportedProperty
		{
			public ServiceId ServiceId { get; set; }

			public PropertyInfo Property { get; set; }
		}

		#endregion
	}

}
