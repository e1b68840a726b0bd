namespace update.Lib.ComponentModel
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using Contracts.Hosting;
  using Contracts.Services;
  using Contracts.Sessions;
  using Extensions;
  using Logging;
  using Settings;

  /// <summary>
  /// Starts the host: builds the root container, loads the settings, initializes Application, Log,
  /// Session and Operation, registers update.Lib's exports and loads the plug-ins of the settings.
  /// Disposing shuts everything down in reverse order.
  /// </summary>
  public abstract class HostingEnvironmentBase : IHostingEnvironment, IInitable
  {
    public const string PlugInsSection = "PlugIns";

    private readonly PlugInsCollection _plugIns = new PlugInsCollection();
    private bool _isDisposed;

    public string Name { get; set; }

    /// <summary>
    /// The settings file; null takes the one named by the application's configuration.
    /// </summary>
    public string SettingsLocation { get; set; }

    public bool IsInitialized { get; private set; }

    public IEnumerable<IPlugIn> PlugIns
    {
      get { return _plugIns; }
    }

    protected IServiceContainer Services { get; private set; }

    public event EventHandler Disposed;

    public void Init(IServiceLocator services)
    {
      if (IsInitialized)
      {
        throw new InvalidOperationException("The hosting environment has already been initialized.");
      }

      var root = ServiceContainerFactory.CreateRootContainer();
      Services = root;
      root.Add<IHostingEnvironment>(this);
      var factory = new ServiceFactory();
      root.Add<IServiceFactory>(factory);
      RegisterServices(root);

      var settings = new DefaultXmlFileSettingsManager().TryLoad(SettingsLocation);
      if (settings == null)
      {
        throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to load the settings '{0}'.", SettingsLocation));
      }

      var xmlSettings = new DefaultXmlSettingsProvider(settings);
      root.Add<IXmlSettingsProvider>(xmlSettings);
      var settingsManager = new SettingsManager();
      settingsManager.Providers.Add(new XmlSettingsProvider("xml:", xmlSettings));
      root.Add<ISettingsManager>(settingsManager);

      // Session scopes are opened by id (web sessions, the server session, jobs): an unknown id
      // creates the session.
      root.Add<ISessionManager>(new SessionManager(root) { AutoCreateSessions = true, AutoResurrectSessions = true });

      Application.Init(root);
      Log.Initialize();
      Session.Init(root);
      Operation.Init(root);

      factory.Register(typeof(ServiceFactory).Assembly);

      var plugIns = xmlSettings.GetLibSection(PlugInsSection);
      if (plugIns != null)
      {
        _plugIns.Add(plugIns.CreateNavigator());
      }
      _plugIns.Init(root);
      _plugIns.Load();

      IsInitialized = true;
      Log.Current.Info(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Hosting environment '{0}' started.", Name));
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Adds the host's own services, such as its <see cref="IServiceContextProvider"/>, before the
    /// settings are loaded and Session and Operation are initialized.
    /// </summary>
    protected virtual void RegisterServices(IServiceContainer services)
    {
    }

    protected virtual void Dispose(bool isDisposing)
    {
      if (_isDisposed || !isDisposing)
      {
        return;
      }

      _isDisposed = true;
      IsInitialized = false;
      try
      {
        _plugIns.Clear();
        if (Services != null)
        {
          Services.Dispose();
        }
        Operation.Dispose();
        Session.Dispose();
        Application.Dispose();
      }
      finally
      {
        if (Log.HasCurrent)
        {
          Log.Current.Close();
        }

        Disposed?.Invoke(this, EventArgs.Empty);
      }
    }
  }
}
