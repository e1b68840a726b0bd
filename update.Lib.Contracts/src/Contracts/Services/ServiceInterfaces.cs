using System;
using System.Collections.Generic;
using System.Reflection;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// Resolves services by id.
    /// </summary>
    public interface IServiceLocator {
        /// <summary>
        /// Gets a service; depending on <paramref name="creationPolicy"/> it is created when missing. Returns null when not found.
        /// </summary>
        [CanBeNull]
        object TryGet(ServiceId serviceId, ServiceCreationPolicy creationPolicy);
        /// <summary>
        /// Creates a new composed instance from the factory registration of the service. Returns null when not registered.
        /// </summary>
        [CanBeNull]
        object TryCreate(ServiceId serviceId);
    }

    /// <summary>
    /// A scoped service container.
    /// </summary>
    public interface IServiceContainer : IServiceLocator, IDisposable {
        IServiceContainer Parent { get; }
        bool IsDisposed { get; }
        event EventHandler Disposing;
        void Add(Service service);
        bool TryAdd(Service service);
        void Set(Service service);
        bool TrySet(ServiceId serviceId, object instance);
        bool Remove(ServiceId serviceId);
        Service Detach(ServiceId serviceId);
        bool Contains(ServiceId serviceId);
        /// <summary>Injects imports, then calls Init and Load.</summary>
        void Compose([NotNull] object instance);
        void BeginScope(ServiceScope scope);
        /// <summary>Ends the scope and disposes the services registered under it.</summary>
        void EndScope(ServiceScope scope, Action<IDisposable> disposer = null);
        bool HasScope(ServiceScope scope);
        bool IsInScope(ServiceScope scope);
        void CloneTo(IServiceContainer target);
        void SetEnterpriseMode();
    }

    /// <summary>
    /// The registry of service constructors.
    /// </summary>
    public interface IServiceFactory : IFactory<ServiceId>, IFactoryRegistry<ServiceId> {
        /// <summary>Gets or sets a value indicating whether unregistered concrete types are registered on first request.</summary>
        bool AutoRegisterUnknownTypes { get; set; }
        bool IsRegistered(string alias);
        bool IsRegistered(Type key);
    }

    /// <summary>
    /// A service that is initialized by its container.
    /// </summary>
    public interface IInitable {
        void Init(IServiceLocator services);
    }

    /// <summary>
    /// An object that is initialized with a value.
    /// </summary>
    public interface IInitable<in T> {
        void Init(T value);
    }

    /// <summary>
    /// A service that is initialized by its container and disposable.
    /// </summary>
    public interface IInitAndDisposableService : IInitable, IDisposable {
    }

    /// <summary>
    /// A service that is initialized, then loaded by its container, and disposable.
    /// </summary>
    public interface IInitLoadAndDisposableService : IInitAndDisposableService {
        void Load();
    }

    /// <summary>
    /// A service that copies itself into another container (session cloning).
    /// </summary>
    public interface ICloneToServiceContainer {
        object CloneTo(IServiceContainer target);
    }

    /// <summary>
    /// Stores the ambient containers (session, operation) by name.
    /// </summary>
    public interface IServiceContextProvider {
        IServiceContainer GetServices(string name);
        void SetServices(string name, IServiceContainer services);
    }

    /// <summary>
    /// Arguments of the factory's instance events; a handler may replace <see cref="Instance"/>.
    /// </summary>
    public class FactoryInstanceCreatedEventArgs : EventArgs {
        public ServiceFactoryRegistration Registration { get; set; }
        public object[] Arguments { get; set; }
        public object Instance { get; set; }
    }

    /// <summary>
    /// A factory registration.
    /// </summary>
    public class ServiceFactoryRegistration : IFactoryRegistration {
        public ServiceId Id { get; set; }
        public ConstructorInfo Constructor { get; set; }
        public ServiceScope Scope { get; set; }
        public FactoryInstanceCreator Creator { get; set; }
        /// <summary>Raised by the factory after it created an instance.</summary>
        public EventHandler<FactoryInstanceCreatedEventArgs> InstanceCreated { get; set; }
        /// <summary>Raised by the container after it composed an instance.</summary>
        public EventHandler<FactoryInstanceCreatedEventArgs> InstanceComposed { get; set; }

        /// <summary>
        /// Finds the public constructor of the service type that takes the given arguments.
        /// </summary>
        public ConstructorInfo GetConstructorForArgumentList(object[] args) {
            var type = Id.Type;
            if (type == null) {
                throw new InvalidOperationException(string.Format("Service '{0}' has neither a constructor nor a type.", Id));
            }
            var count = args == null ? 0 : args.Length;
            foreach (var constructor in type.GetConstructors()) {
                var parameters = constructor.GetParameters();
                if (parameters.Length != count) {
                    continue;
                }
                var fits = true;
                for (var i = 0; i < count && fits; i++) {
                    var parameterType = parameters[i].ParameterType;
                    fits = args[i] == null ? !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null
                        : parameterType.IsInstanceOfType(args[i]);
                }
                if (fits) {
                    return constructor;
                }
            }
            throw new MissingMethodException(string.Format("Type '{0}' has no public constructor for {1} argument(s).", type, count));
        }
        public override string ToString() {
            return Id.ToString();
        }
    }
}
