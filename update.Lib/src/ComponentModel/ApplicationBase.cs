/*
 * Gives each application type a process-wide single instance, held in a static field that exists
 * once per closed TApplication. The constructor claims that slot, Current hands it out or fetches
 * it from Application.Current on first use, and the uninitialize and dispose paths clear it so a
 * new instance can be created. The sealed lifecycle overrides forward to the virtual
 * InitApplication, LoadApplication, UnloadApplication and UninitializeApplication hooks. Before
 * its hook runs, InitComponent adds the application itself, ILocalizer and IErrorMessagesService
 * to Services.
 */
namespace update.Lib.ComponentModel {
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using Contracts;
  using Contracts.Services;
  using Extensions;

  public abstract class ApplicationBase<TApplication> : ComponentBase, IApplication where TApplication : class, IApplication
  {
    private static TApplication _current;

    protected ApplicationBase() : this(null)
    {}

    /// <summary>
    /// Name falls back to the runtime type name, so a subclass MyApp with no name becomes "MyApp".
    /// Constructing a second instance while one is held in the slot throws.
    /// </summary>
    protected ApplicationBase(string name) {
      Name = name ?? GetType().Name;
      if (_current != null) {
        throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "The {0} is a singleton. Additional instances must not be created!", this));
      }
      _current = (TApplication) (object) this;
    }

    protected sealed override void InitComponent() {
      Services.TryAdd(typeof (TApplication), this);
      Services.TryAdd(new Service {Id = typeof (ILocalizer), Scope = ServiceScope});
      Services.TryAdd(new Service {Id = typeof (IErrorMessagesService), Scope = ServiceScope});
      InitApplication();
    }

    protected virtual void InitApplication() {}

    protected sealed override void LoadComponent() {
      LoadApplication();
    }

    protected virtual void LoadApplication() {}

    protected virtual void UnloadApplication(ComponentShutdownReason reason) {}

    protected sealed override void UnloadComponent(ComponentShutdownReason reason) {
      UnloadApplication(reason);
    }

    protected virtual void UninitializeApplication(ComponentShutdownReason reason) {}

    protected sealed override void UninitializeComponent(ComponentShutdownReason reason) {
      if (_current == null) {
        return;
      }
      // The finally clears the singleton slot even when the hook throws, so a failed shutdown does
      // not block a later instance.
      try {
        UninitializeApplication(reason);
      } finally {
        _current = null;
      }
      // When the reason is Dispose, the application's own registration stays in Services; for any
      // other reason it is removed.
      if (reason != ComponentShutdownReason.Dispose) {
        Services.Remove(typeof (TApplication));
      }
    }

    protected override void Dispose(bool isDisposing) {
      // Returns early while a dispose is already in progress, so nested calls do nothing.
      if (StateChange == ComponentStateChange.Disposing) {
        return;
      }
      base.Dispose(isDisposing);
      _current = null;
    }

    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
    public static bool HasCurrent {
      get { return _current != null; }
    }

    [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes")]
    public static TApplication Current {
      // Double-checked locking: the unlocked test keeps the common path cheap, and the locked
      // retest makes sure only one thread resolves the instance from Application.Current. Throws
      // if no hosting environment is initialized yet.
      get {
        if (_current == null) {
          lock (typeof (TApplication)) {
            if (_current == null) {
              if (!Application.IsInitialized) {
                throw new InvalidOperationException("Failed to create application! No hosting environment has been initialized.");
              }
              _current = Application.Current.Get<TApplication>();
            }
          }
        }
        return _current;
      }
    }

    internal static void DisposeCurrent() {
      if (_current == null) {
        return;
      }
      lock (typeof (TApplication)) {
        _current.Dispose();
        _current = null;
      }
    }

    public virtual ISession CreateSession(IServiceContainer serviceContainer, string userType) {
      return null;
    }

    public virtual void CreateConfigurationSession(ISession session, string userType) {}
  }
}
