/*
 * Drives a component through Created, Initialized, Loaded and Disposed, calling the abstract hooks
 * at each step and raising StateChanged and the matching event after each state is set. Init binds
 * the component to a service container, opens its scope unless it is None, and listens for the
 * container's disposal. Load follows, and only after Init. Dispose and container disposal both end
 * in one shutdown routine that runs the unload and uninitialize hooks for the state reached.
 * StateChange marks a transition in progress and is reset to None whenever one ends.
 */
namespace update.Lib.ComponentModel
{
  using System;
  using System.Globalization;
  using Contracts;
  using Contracts.Services;

  /// <summary>
  /// Life cycle of applications and sessions: Created, then Init (begins the component's service
  /// scope, InitComponent), Load (LoadComponent), and Dispose (UnloadComponent, UninitializeComponent,
  /// ends the scope).
  /// </summary>
  public abstract class ComponentBase : IComponent
  {
    public string Name { get; set; }

    public ServiceScope ServiceScope { get; set; }

    public IServiceContainer Services { get; private set; }

    public ComponentState State { get; private set; }

    public ComponentStateChange StateChange { get; private set; }

    public bool IsInitialized
    {
      get { return State == ComponentState.Initialized || State == ComponentState.Loaded; }
    }

    public bool IsLoaded
    {
      get { return State == ComponentState.Loaded; }
    }

    public event EventHandler StateChanged;

    public event EventHandler Initialized;

    public event EventHandler Loaded;

    public void Init(IServiceLocator services)
    {
      if (State != ComponentState.Created)
      {
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The component '{0}' can not be initialized in state '{1}'.", this, State));
      }

      // The scope and disposal calls below need an IServiceContainer, not just a locator.
      var container = services as IServiceContainer;
      if (container == null)
      {
        throw new ArgumentException("The component must be initialized with a service container.", "services");
      }

      Services = container;
      StateChange = ComponentStateChange.Initializing;
      try
      {
        if (ServiceScope != ServiceScope.None)
        {
          container.BeginScope(ServiceScope);
        }
        // Container disposal shuts the component down with ContainerShuttingDown, which skips
        // ending the scope.
        container.Disposing += OnContainerDisposing;
        InitComponent();
      }
      catch (Exception error)
      {
        var startupError = BuildStartupException(ComponentState.Initialized, error);
        // A null or identical result rethrows with the original stack. On any failure State stays
        // Created and no event fires.
        if (startupError == null || startupError == error) throw;
        throw startupError;
      }
      finally
      {
        StateChange = ComponentStateChange.None;
      }
      SetState(ComponentState.Initialized, Initialized);
    }

    public void Load()
    {
      // Load is valid only straight after Init; a loaded or disposed component throws.
      if (State != ComponentState.Initialized)
      {
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "The component '{0}' can not be loaded in state '{1}'.", this, State));
      }

      StateChange = ComponentStateChange.Loading;
      try
      {
        LoadComponent();
      }
      catch (Exception error)
      {
        var startupError = BuildStartupException(ComponentState.Loaded, error);
        if (startupError == null || startupError == error) throw;
        throw startupError;
      }
      finally
      {
        StateChange = ComponentStateChange.None;
      }
      SetState(ComponentState.Loaded, Loaded);
      OnLoaded();
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    public override string ToString()
    {
      return Name ?? GetType().Name;
    }

    protected virtual void Dispose(bool isDisposing)
    {
      // A component never initialized still goes to Disposed here, so it can't be initialized
      // afterwards.
      Shutdown(ComponentShutdownReason.Dispose);
    }

    /// <summary>
    /// The exception thrown when InitComponent or LoadComponent fails on the way to <paramref name="to"/>;
    /// null (the default) rethrows the error itself.
    /// </summary>
    protected virtual Exception BuildStartupException(ComponentState to, Exception error)
    {
      return null;
    }

    /// <summary>
    /// Called once the component is loaded, after the Loaded event.
    /// </summary>
    protected virtual void OnLoaded()
    {
    }

    protected abstract void InitComponent();

    protected abstract void LoadComponent();

    protected abstract void UnloadComponent(ComponentShutdownReason reason);

    protected abstract void UninitializeComponent(ComponentShutdownReason reason);

    private void Shutdown(ComponentShutdownReason reason)
    {
      // A component is disposed once; the scope it ends may hold the component itself.
      if (State == ComponentState.Disposed || StateChange == ComponentStateChange.Disposing)
      {
        return;
      }

      var services = Services;
      // Captured before StateChange is set: Loaded runs both hooks, Initialized runs only
      // UninitializeComponent, and Created runs neither.
      var state = State;
      StateChange = ComponentStateChange.Disposing;
      try
      {
        if (state == ComponentState.Loaded)
        {
          UnloadComponent(reason);
        }

        if (state != ComponentState.Created)
        {
          UninitializeComponent(reason);
          services.Disposing -= OnContainerDisposing;

          // The scope is ended here only on an explicit Dispose, not when the container itself is
          // shutting down.
          if (reason != ComponentShutdownReason.ContainerShuttingDown && ServiceScope != ServiceScope.None)
          {
            services.EndScope(ServiceScope);
          }
        }
      }
      finally
      {
        StateChange = ComponentStateChange.None;
        // Set even when a hook throws, so a failed shutdown still leaves the component Disposed
        // and Init cannot reuse it.
        SetState(ComponentState.Disposed, null);
      }
    }

    private void OnContainerDisposing(object sender, EventArgs e)
    {
      Shutdown(ComponentShutdownReason.ContainerShuttingDown);
    }

    private void SetState(ComponentState state, EventHandler handler)
    {
      // State is assigned first so handlers of both events already see the new state.
      State = state;
      StateChanged?.Invoke(this, EventArgs.Empty);
      handler?.Invoke(this, EventArgs.Empty);
    }
  }
}
