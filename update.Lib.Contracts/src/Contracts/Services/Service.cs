using System;

namespace update.Lib.Contracts.Services {
    /// <summary>
    /// Creates the instance of a <see cref="Service"/> on demand.
    /// </summary>
    /// <param name="container">The container that resolves the service.</param>
    /// <param name="type">The service type.</param>
    public delegate object ServiceCreator(IServiceContainer container, Type type);

    /// <summary>
    /// An entry of a service container.
    /// </summary>
    public class Service : ICloneable {
        /// <summary>Gets or sets the service id.</summary>
        public ServiceId Id { get; set; }
        /// <summary>Gets or sets the instance (null until created).</summary>
        public object Instance { get; set; }
        /// <summary>Gets or sets the scope; <see cref="ServiceScope.None"/> takes the container's scope.</summary>
        public ServiceScope Scope { get; set; }
        /// <summary>Gets or sets the creator that builds the instance.</summary>
        public ServiceCreator Creator { get; set; }
        /// <summary>Gets or sets who disposes the instance.</summary>
        public ServiceOwnership OwnedBy { get; set; }
        /// <summary>Gets or sets the factory registration the instance comes from.</summary>
        public IFactoryRegistration Registration { get; set; }
        /// <summary>Gets or sets a value indicating whether the instance is being created.</summary>
        public bool CreationPending { get; set; }

        public object Clone() {
            return MemberwiseClone();
        }
        public override string ToString() {
            return Id.ToString();
        }
    }

    /// <summary>
    /// Controls whether a lookup may create the service.
    /// </summary>
    public enum ServiceCreationPolicy {
        /// <summary>Return the existing instance or create it, also from the factory registrations.</summary>
        Create = 0,
        AutoCreate = Create,
        CreateIfNotExists = Create,
        Singleton = Create,
        OneInstancePerSession = Create,
        /// <summary>Return what the containers hold (creating an added but not yet built entry); do not create from the factory.</summary>
        PreferExisting = 1,
        /// <summary>Return an existing instance only; create nothing.</summary>
        NoCreate = 2,
        DoNotCreate = NoCreate,
        None = NoCreate,
        Null = NoCreate,
        Skip = NoCreate
    }

    /// <summary>
    /// Describes who disposes a service instance or a container.
    /// </summary>
    public enum ServiceOwnership {
        /// <summary>The container owns and disposes the instance.</summary>
        None = 0,
        Container = None,
        /// <summary>The holder (e.g. a context scope) owns and disposes it.</summary>
        Owned = 1,
        /// <summary>Someone else owns it; it is not disposed here.</summary>
        Borrowed = 2,
        Parent = Borrowed,
        /// <summary>It is kept private to its creator and not disposed here.</summary>
        Private = 3
    }
}
