namespace update.Configuration
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Linq;
  using update.Configuration.Caches;
  using update.Configuration.Contracts;
  using update.Configuration.Data;
  using update.Configuration.Dao;
  using update.Configuration.Entities;
  using update.Configuration.Exceptions;
  using update.Configuration.Extensions;
  using update.Configuration.Lib;
  using update.Lib;
  using update.Lib.ComponentModel;
  using update.Lib.Contracts;
  using update.Lib.Contracts.Services;
  using update.Lib.Contracts.Sessions;
  using update.Lib.Extensions;
  using ConfigurationInfo = update.Configuration.Entities.ConfigurationInfo;

  /// <summary>
  /// Session-scoped implementation of IConfigurationSession. It holds the signed-in user, the role
  /// names and the active configuration, and caches one unit service per contract type until the
  /// configuration changes.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Advanced)]
  [Export(typeof(IConfigurationSession), Scope = "update/Session")]
  [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
  internal sealed class ConfigurationSession : SessionBase<IConfigurationApplication, IConfigurationSession>, IConfigurationSession
  {
    private Configuration _configuration;
    private ConfigurationUser _user;
    private IList<String> _roleNames;
    private LanguageUid _language;
    private ApplicationType _applicationType;
    private String _userAgent;
    /// <summary>
    /// Keyed by contract type. Entries are cleared in OnConfigurationChanged, so a cached service
    /// always belongs to the current configuration.
    /// </summary>
    private readonly IDictionary<Type, IUnitService> _unitServices = new Dictionary<Type, IUnitService>();

    public ConfigurationSession(IConfigurationApplication application)
      : base(application)
    {
      ServiceScope = (ServiceScope)"update/Session/Configuration";
      // Language and application type start from the current settings, so a session used before
      // Login still resolves the default user's configuration.
      _language = Settings.Current.DefaultLanguage;
      _applicationType = Settings.Current.ApplicationType;
    }

    internal static new IConfigurationSession Current
    {
      get { return SessionBase<IConfigurationApplication, IConfigurationSession>.Current; }
    }

    private new ConfigurationApplication Application
    {
      get { return (ConfigurationApplication)base.Application; }
    }

    /// <summary>
    /// Gets the configuration made out of user, user configration id, and crm language.
    /// </summary>
    public IConfiguration Configuration
    {
      get
      {
        // Lazy load: the first read builds the configuration from the stored language, for the
        // default user when nobody is signed in.
        if (_configuration == null)
        {
          RefreshConfiguration(_language);
        }

        return _configuration;
      }
      set
      {
        // Assigning the same instance again is a no-op, so the service cache is kept and
        // ConfigurationChanged is not raised.
        if (ReferenceEquals(_configuration, value))
        {
          return;
        }

        // The cast throws InvalidCastException for any IConfiguration that is not this assembly's
        // Configuration type.
        _configuration = (Configuration)value;
        OnConfigurationChanged();
      }
    }

    /// <summary>
    /// Occurs when the value of the <see cref="Configuration"/> property has been changed.
    /// </summary>
    public event EventHandler<EventArgs> ConfigurationChanged;

    /// <summary>
    /// Gets the user.
    /// </summary>
    public IConfigurationUser User
    {
      [DebuggerStepThrough]
      get
      {
        if (State == ComponentState.Disposed)
        {
          throw new ObjectDisposedException("ConfigurationSession");
        }

        return _user;
      }
    }

    /// <summary>
    /// Gets the crm language used for the current configuration.
    /// </summary>
    public LanguageUid CrmLanguage
    {
      get
      {
        // Once a configuration exists, its own language wins over the stored value.
        if (_configuration != null)
        {
          return _configuration.Language;
        }

        return _language;
      }
      set
      {
        // Without a loaded configuration, the language is only stored and is used by the next lazy
        // load.
        if (_configuration == null)
        {
          _language = value;
          return;
        }

        if (CrmLanguage.Equals(value))
        {
          return;
        }

        // A different language rebuilds the whole configuration, which in turn raises
        // ConfigurationChanged.
        RefreshConfiguration(value);
      }
    }


    /// <summary>
    /// Gets or sets the application type (offline, portal).
    /// </summary>
    public ApplicationType ApplicationType
    {
      [DebuggerStepThrough]
      get
      {
        if (State == ComponentState.Disposed)
        {
          throw new ObjectDisposedException("ConfigurationSession");
        }

        return _applicationType;
      }
      set
      {
        // Changing the type after sign-in would leave the user's assignment, which was read for
        // the old type, out of step with the configuration.
        if (_user != null)
        {
          throw new InvalidOperationException(
            "Failed to set application type! The application type must not be changed once a user is authenticated with a session!");
        }

        if (_applicationType == value)
        {
          return;
        }

        _applicationType = value;
        // Dropping the configuration makes the next read of Configuration reload it for the new
        // type.
        _configuration = null;
      }
    }

    /// <summary>
    /// Gets the user agent.
    /// </summary>
    public String UserAgent
    {
      [DebuggerStepThrough]
      get
      {
        if (State == ComponentState.Disposed)
        {
          throw new ObjectDisposedException("ConfigurationSession");
        }

        return _userAgent;
      }
    }

    /// <summary>
    /// Authenticates a user identified by its name a defined review group id using a crm language.
    /// </summary>
    /// <param name="userName">The user name.</param>
    /// <param name="repGroupId">The review group id.</param>
    /// <param name="crmLanguage">The crm language.</param>
    /// <param name="applicationType">The application type.</param>
    public void Login(String userName, Int32 repGroupId, LanguageUid crmLanguage, ApplicationType applicationType)
    {
      Login(new LoginRequest { UserName = userName, RepGroupId = repGroupId, CrmLanguage = crmLanguage, ApplicationType = applicationType});
    }

    /// <summary>
    /// Authenticates a user and sets the current configuration.
    /// </summary>
    /// <param name="request">The login request.</param>
    public void Login(LoginRequest request)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request");
      }

      var userName = request.UserName;
      if (userName == null)
      {
        throw new ArgumentException("Property 'UserName' must not be null", "request");
      }

      var repGroupId = request.RepGroupId;
      var crmLanguage = request.CrmLanguage;
      var applicationType = request.ApplicationType;

      // Unset falls back to the configured default type, so the user lookup always runs with a
      // concrete type.
      if (applicationType == ApplicationType.Unset)
      {
        applicationType = Settings.Current.ApplicationType;
      }

      // get user configuration
      var user = UserTools.TryGetUser(userName, repGroupId, applicationType) ?? UserTools.GetUser("DefaultUser", repGroupId, applicationType);
      // The requested name is kept even when the DefaultUser record was used, so later refreshes
      // look up the real user name first.
      _user = new ConfigurationUser(userName, repGroupId, user);
      _applicationType = applicationType;
      _userAgent = request.UserAgent;

      var roleProvider = Services.TryGet<ICrmProcessProvider>();
      // Null role names mean no role-based branching in GetRolesConfiguration.
      _roleNames = roleProvider != null ? roleProvider.GetCurrentRoleIds() : null;

      Configuration config;
      // A negative DynamicParentConfigurationId means the user has no dynamic parent, so no parent
      // chain is passed.
      if (user.DynamicParentConfigurationId >= 0)
      {
        config = update.Configuration.Configuration.Create(user.ConfigurationId, crmLanguage, new[] { user.DynamicParentConfigurationId }, -1);
      }
      else
      {
        config = update.Configuration.Configuration.Create(user.ConfigurationId, crmLanguage, null, -1);
      }

      if (config == null)
      {
        throw new ConfigurationUnitNotFoundException(
          String.Format(CultureInfo.InvariantCulture, "Missing configuration with id {0} and language {1} for user {2}.", user.ConfigurationId, crmLanguage, user.Name));
      }

      // Offline mode swaps in the linked offline configuration. A negative OfflineConfigurationId
      // means none exists, and the online one stays in use.
      if (Application.IsOffline && config.OfflineConfigurationId >= 0)
      {
        var offlineConfig = (Configuration)Application.GetConfiguration(config.OfflineConfigurationId, crmLanguage);
        if (offlineConfig == null)
        {
          throw new ConfigurationUnitNotFoundException(
            String.Format(
              CultureInfo.InvariantCulture, 
              "Missing offline configuration with id {0} and language {1} for user {2} with configuration id {3}.", 
              config.OfflineConfigurationId, crmLanguage,
              user.Name,
              config.Id));
        }

        config = offlineConfig;
      }

      RefreshConfiguration(user, config);
    }

    /// <summary>
    /// Removes the user operating with the current session and resets the configuration.
    /// </summary>
    public void Logout()
    {
      // Logging out twice, or with nobody signed in, does nothing.
      if (_user == null)
      {
        return;
      }

      _user = null;
      _roleNames = null;
      // The user and roles are cleared before the default configuration is set, so
      // OnConfigurationChanged does not write a configuration id onto a user who has left.
      Services.EndScope((ServiceScope)"ConfigurationSession.Logout");

      var appType = _applicationType;
      // Rep group 0 is used for the default user here, the same as in RefreshConfiguration when no
      // user is signed in.
      var defaultUser = UserTools.GetUser("DefaultUser", 0, appType);
      Configuration = Application.GetConfiguration(defaultUser.ConfigurationId, CrmLanguage);
    }

    /// <summary>
    /// Initializes the session.
    /// </summary>
    protected override void InitSession()
    {
      var sessionId = Services.TryGet<ISessionId>();
      var typeName = GetType().Name;
      // The session id is added to the name when one is available, for example
      // "/ConfigurationSession/42".
      Name = sessionId != null ? String.Format(CultureInfo.CurrentCulture, "/{0}/{1}", typeName, sessionId.Id) : typeName;
    }

    /// <summary>
    /// Refreshes the configuration by actuallay loading the configured units and rebuilding the configuration context.
    /// </summary>
    /// <param name="options">The options controlling how to refresh.</param>
    public void Refresh(RefreshOptions options)
    {
      // Reloads the units first, then rebuilds the configuration so that the user's changed parent
      // and role data are read again.
      Configuration.Refresh(options);
      RefreshConfiguration(CrmLanguage);
    }

    /// <summary>
    /// Gets the unit service of the specified type.
    /// </summary>
    /// <typeparam name="TService">The type of the unit service.</typeparam>
    /// <returns>An <see cref="IUnitService"/>.</returns>
    public TService GetUnitService<TService>() where TService : IUnitService
    {
      IUnitService service;
      // Creates a service once per session and configuration, then reuses it from the cache.
      if (!_unitServices.TryGetValue(typeof(TService), out service))
      {
        service = Application.CreateUnitService<TService>(null, Services);
        _unitServices.Add(typeof(TService), service);
      }

      return (TService)service;
    }

    /// <summary>
    /// Gets the unit service associated with the specified unit type.
    /// </summary>
    /// <typeparam name="TUnit">The unit type.</typeparam>
    /// <returns>The unit service instance.</returns>
    public IUnitService<TUnit> GetUnitServiceByUnitType<TUnit>() where TUnit : UnitBase, new()
    {
      // The cache key is the contract type, so the generic and the UnitType overloads share one
      // entry for the same service.
      var type = Application.UnitServiceFactory.UnitTypeToContractType(typeof(TUnit));
      if (type == null)
      {
        throw new ArgumentException(
          String.Format(CultureInfo.InvariantCulture, "No service implementation was found for unit type '{0}'!", typeof(TUnit).Name));
      }

      IUnitService service;
      if (!_unitServices.TryGetValue(type, out service))
      {
        service = Application.CreateUnitServiceByUnitType<TUnit>(null, Services);
        _unitServices.Add(type, service);
      }

      return (IUnitService<TUnit>)service;
    }

    /// <summary>
    /// Gets the unit service associated with the specified unit type.
    /// </summary>
    /// <param name="unitType">The unit type.</param>
    /// <returns>The unit service instance.</returns>
    public IUnitService GetUnitServiceByUnitType(UnitType unitType)
    {
      var type = Application.UnitServiceFactory.UnitTypeToContractType(unitType);
      if (type == null)
      {
        throw new NotSupportedException(
          String.Format(CultureInfo.InvariantCulture, "Unit type '{0}' does not support a unit service!", unitType));
      }

      IUnitService service;
      if (!_unitServices.TryGetValue(type, out service))
      {
        service = Application.CreateUnitServiceByUnitType(null, unitType, Services);
        _unitServices.Add(type, service);
      }

      return service;
    }

    /// <summary>
    /// Assigns a configuration to a user.
    /// </summary>
    /// <param name="userName">The user name.</param>
    /// <param name="configurationId">The configuration id.</param>
    /// <param name="applicationType">The application type.</param>
    public void AssignConfigurationToUser(String userName, Int32 configurationId, ApplicationType applicationType)
    {
      var config = (Configuration)Application.GetConfiguration(configurationId, CrmLanguage);
      using (var connection = Database.OpenConnection())
      {
        var dao = new UserDao(connection);
        var user = dao.Read(userName, applicationType);
        if (user == null)
        {
          // A missing user row is created with the configuration's parent as its dynamic parent
          // and NewOnChange set to 0. An existing row only gets its configuration id changed.
          dao.Create(
            new Entities.User
            {
              Application = applicationType.ToApplicationName(),
              ConfigId = configurationId,
              DynamicParentConfigId = config.ParentId,
              NewOnChange = 0,
              UserName = userName
            });
        }
        else
        {
          user.ConfigId = configurationId;
          dao.Update(user);
        }
      }
    }

    /// <summary>
    /// Removes the configuration assignment of a user.
    /// </summary>
    /// <param name="userName">The user name.</param>
    /// <param name="applicationType">The application type.</param>
    /// <remarks>
    /// This method removes the configuration assignment, i.e. the configuration id,
    /// of a user, and thereby sets the configuration to its default.
    /// </remarks>
    public void RemoveConfigurationAssignment(String userName, ApplicationType applicationType)
    {
      using (var connection = Database.OpenConnection())
      {
        var dao = new UserDao(connection);
        var user = dao.Read(userName, applicationType);
        // An unknown user is ignored, so removing an assignment that does not exist is not an
        // error.
        if (user == null)
        {
          return;
        }

        using (var transaction = connection.BeginTransaction())
        {
          // Deletes the whole user row, not just the configuration id, so GetConfigurationId
          // returns -1 afterwards.
          connection.ExecuteStatement("DELETE FROM portal_user WHERE userid = ?", user.Id);
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Gets the configuration id assigned to a user.
    /// </summary>
    /// <param name="userName">The user name.</param>
    /// <param name="applicationType">The application type.</param>
    /// <returns>Returns the configuration id assigned to the user; Otherwise -1 is returned if the user does not exist.</returns>
    public Int32 GetConfigurationId(String userName, ApplicationType applicationType)
    {
      using (var connection = Database.OpenConnection())
      {
        var dao = new UserDao(connection);
        var user = dao.Read(userName, applicationType);
        // -1 means no row exists for this user name and application type.
        return user != null ? user.ConfigId : -1;
      }
    }

    /// <summary>
    /// Refreshes the current configuration based on the user.
    /// </summary>
    /// <param name="crmLanguage">
    /// The crm language used if the user does not have a configuration (yet) assigned.
    /// </param>
    /// <exception cref="ConfigurationUnitNotFoundException">
    /// The user is missing a configuration or the configuration is missing for a crm language.
    /// </exception>
    private void RefreshConfiguration(LanguageUid crmLanguage)
    {
      int configId;
      Contracts.User user;

      if (_user == null)
      {
        // no user has been authenticated
        user = UserTools.GetUser("DefaultUser", 0, ApplicationType);
        configId = user.ConfigurationId;
      }
      else
      {
        // may also be a dummy user, i.e DefaultUser (see ConfigurationSession.Login)
        user = UserTools.TryGetUser(_user.Name, _user.RepGroupId, ApplicationType);

        // update user because DynamicParentConfigurationId might have been changed since last retrieval
        if (user != null)
        {
          _user = new ConfigurationUser(user.Name, _user.RepGroupId, user);
        }
        else
        {
          user = UserTools.GetUser("DefaultUser", _user.RepGroupId, ApplicationType);
        }

        // The offline mapping is resolved again on each refresh, because the user's configuration
        // id may have changed.
        configId = Application.IsOffline ? GetUserConfigIdInOfflineMode(_user.ConfigurationId, crmLanguage) : _user.ConfigurationId;
      }

      var config = (Configuration)Application.GetConfiguration(configId, crmLanguage);
      if (config == null)
      {
        throw new ConfigurationUnitNotFoundException(
          String.Format(CultureInfo.InvariantCulture, "Missing configuration with id {0} and language {1} for user {2}.", configId, crmLanguage, user.Name));
      }

      RefreshConfiguration(user, config);
    }

    /// <summary>
    /// Refreshes the configuration based on the user and configuration instance.
    /// </summary>
    /// <param name="user">The user.</param>
    /// <param name="config">The configuration.</param>
    /// <exception cref="ConfigurationUnitNotFoundException">
    /// An <see cref="IConfiguration"/> could not be loaded for the specified user.
    /// </exception>
    private void RefreshConfiguration(Contracts.User user, Configuration config)
    {
      // The dummy configuration is skipped offline. NewOnChange Permanent passes true to
      // CreateDummy, and any other value apart from None passes false.
      if (user.NewOnChange != NewOnChangeType.None && !Application.IsOffline)
      {
        var create = user.NewOnChange == NewOnChangeType.Permanent;
        config = update.Configuration.Configuration.CreateDummy(config, create, user.ConfigurationId);
      }

      // Role branching is applied last, so it works on the dummy or offline configuration that was
      // picked above.
      config = GetRolesConfiguration(config, _roleNames);
      Configuration = config;
    }

    /// <summary>
    /// Returns a string representation of this <b>ConfigurationSession</b>.
    /// </summary>
    /// <returns>A string that represents the current session.</returns>
    public override String ToString()
    {
      var str = String.Empty;

      if (_user != null)
      {
        str = String.Format(CultureInfo.CurrentCulture, "User={0}", _user);
      }

      if (_configuration != null)
      {
        if (str.Length > 0)
        {
          str += ",";
        }

        str += String.Format(CultureInfo.CurrentCulture, "Configuration={0}", _configuration);
      }

      return !String.IsNullOrEmpty(str) 
        ? String.Format(CultureInfo.CurrentCulture, "ConfigurationSession({0})", str) 
        : base.ToString();
    }

    /// <summary>
    /// Sets the specified roles for role-specific branching in session context.
    /// </summary>
    /// <param name="roleNames">The role names.</param>
    public void SetRoles(IEnumerable<String> roleNames)
    {
      var roleProvider = Services.TryGet<ICrmProcessProvider>();
      // Without a role provider, the given roles are discarded and the current roles stay as they
      // are.
      if (roleProvider == null)
      {
        // no provider for role lookup, so ignore
        return;
      }

      // Roles are stored even when no configuration is loaded yet, so the next load branches by
      // them.
      _roleNames = roleNames.ToArrayOrNull();

      var config = _configuration;
      if (config == null)
      {
        // no configuration, no branching required
        return;
      }

      Configuration = GetRolesConfiguration(config, _roleNames);
    }

    /// <summary>
    /// Gets the specified roles for role-specific branching in session context.
    /// </summary>
    public IList<String> GetRoles()
    {
      return _roleNames;
    }

    private Configuration GetRolesConfiguration(Configuration config, ICollection<String> roleNames)
    {
      // With null roles there is no branching. An empty role list still goes through the parent
      // lookup.
      if (roleNames == null)
      {
        return config;
      }

      var parentConfig = config.Parent;
      if (parentConfig == null)
      {
        // no parent to branch from -> session configuration (e.g. IStartPage)
        return config;
      }

      IList<Int32> parentIds = Application.GetEntityCache<ConfigurationInfo, ConfigurationInfoCache>().GetParentIds(parentConfig.Id, roleNames);
      // If the role-specific parent chain equals the current chain from parent to root, the
      // configuration is kept. This avoids a rebuild and a change event.
      if (update.Configuration.Configuration.ChainToRoot(parentConfig).Select(p => p.Id).SequenceEqual(parentIds))
      {
        return config;
      }

      return update.Configuration.Configuration.Create(config, parentIds);
    }

    private Int32 GetUserConfigIdInOfflineMode(Int32 configId, LanguageUid crmLanguage)
    {
      var config = Application.GetConfiguration(configId, crmLanguage);
      // A negative OfflineConfigurationId, or no configuration for this language, keeps the online
      // id.
      if (config != null && config.OfflineConfigurationId >= 0)
      {
        return config.OfflineConfigurationId;
      }

      // Maintain configuration id, due to missing configuration for at least this crm language
      return configId;
    }

    protected override void UninitializeSession(ComponentShutdownReason reason)
    {
      // Suspending keeps the user signed in, so the session can be resumed. Any other shutdown
      // reason logs out.
      if (reason == ComponentShutdownReason.Suspend)
      {
        return;
      }

      Logout();
    }

    private void OnConfigurationChanged()
    {
      // Cached services belong to the old configuration, so they are dropped before listeners run.
      _unitServices.Clear();

      // Reading Configuration here can trigger a lazy load if the configuration is null.
      if (_user != null && Configuration != null)
      {
        // This prevents that the configuration id of the user is falsely replaced by a 
        // session configuration id, which in general is the case if the active configuration 
        // was set using the Configuration setter method directly instead of using a path and
        // navigating to a configuration for a section, which resolves the correct configuration id.
        var configId = Configuration.ConfigId;
        if (ConfigurationIds.IsUserConfigurationId(configId))
        {
          _user.ConfigurationId = configId;
        }
      }

      var configurationChanged = ConfigurationChanged;
      if (configurationChanged != null)
      {
        configurationChanged(this, EventArgs.Empty);
      }

      // The configuration scope is ended after the event is raised, so scoped services are
      // disposed once listeners have seen the change.
      Services.EndScope((ServiceScope)"ConfigurationSession.Configuration");
    }

    /// <summary>
    /// Checks whether a defined unit name is not empty and defines a valid unit.
    /// </summary>
    /// <param name="unitName">The unit name.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>Returns true if unit can be looked up by unit name; Otherwise false.</returns>
    public Boolean HasUnit(IUnitName unitName, UnitLookupOptions scope)
    {
      if (unitName == null)
      {
        throw new ArgumentNullException("unitName");
      }

      // The service is chosen from the name's unit type. Types without a unit service throw
      // NotSupportedException.
      return GetUnitServiceByUnitType(unitName.UnitType).HasUnit(unitName, scope);
    }

    /// <summary>
    /// Checks whether a defined unit name is not empty and defines a valid unit.
    /// </summary>
    /// <typeparam name="T">The unit type.</typeparam>
    /// <param name="unitName">The unit name.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>Returns true if unit can be looked up by unit name; Otherwise false.</returns>
    public Boolean HasUnit<T>(IUnitName unitName, UnitLookupOptions scope) where T : UnitBase, new()
    {      
      // The generic overloads throw ArgumentException instead of NotSupportedException when the
      // type has no service.
      return GetUnitServiceByUnitType<T>().HasUnit(unitName, scope);
    }

    /// <summary>
    /// Gets a unit without its dependencies.
    /// </summary>
    /// <param name="unitName">The unit name.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>A <see cref="UnitBase"/> instance.</returns>
    public UnitBase GetUnit(IUnitName unitName, UnitLookupOptions scope)
    {
      if (unitName == null)
      {
        throw new ArgumentNullException("unitName");
      }

      return GetUnitServiceByUnitType(unitName.UnitType).GetUnit(unitName, scope);
    }

    /// <summary>
    /// Gets a unit without its dependencies.
    /// </summary>
    /// <typeparam name="T">The type of unit.</typeparam>
    /// <param name="unitName">The unit name.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>A unit.</returns>
    public T GetUnit<T>(IUnitName unitName, UnitLookupOptions scope) where T : UnitBase, new()
    {
      return GetUnitServiceByUnitType<T>().GetUnit(unitName, scope);
    }   

    /// <summary>
    /// Gets all units completely (with its linked units and data).
    /// </summary>
    /// <param name="unitType">The unit type.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>A unit enumeration.</returns>
    public IEnumerable<UnitBase> GetUnits(UnitType unitType, UnitLookupOptions scope)
    {
      return GetUnitServiceByUnitType(unitType).GetUnits(scope);
    }

    /// <summary>
    /// Gets a fully loaded enumeration of units for a defined unit type.
    /// </summary>
    /// <typeparam name="T">The unit type.</typeparam>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>An enumeration of units.</returns>
    public IEnumerable<T> GetUnits<T>(UnitLookupOptions scope) where T : UnitBase, new()
    {
      return GetUnitServiceByUnitType<T>().GetUnits(scope);
    }

    /// <summary>
    /// Gets all uids of a unit type.
    /// </summary>
    /// <param name="unitType">The unit type.</param>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>An enumeration of <see cref="IUnitUid"/>s.</returns>
    public IEnumerable<IUnitUid> GetUnitUids(UnitType unitType, UnitLookupOptions scope)
    {
      return GetUnitServiceByUnitType(unitType).GetUnitUids(scope);
    }

    /// <summary>
    /// Gets all uids of a unit type.
    /// </summary>
    /// <typeparam name="T">The type of unit.</typeparam>
    /// <param name="scope">The lookup scope.</param>
    /// <returns>An enumeration of <see cref="IUnitUid"/>s.</returns>
    public IEnumerable<IUnitUid> GetUnitUids<T>(UnitLookupOptions scope) where T : UnitBase, new()
    {
      return GetUnitServiceByUnitType<T>().GetUnitUids(scope);
    }

    /// <summary>
    /// Gets the dependent units.
    /// </summary>
    /// <param name="unitName">The unit name.</param>
    /// <returns>An enumeration of dependent units.</returns>
    public IEnumerable<IUnitName> GetDependentUnits(IUnitName unitName)
    {
      if (unitName == null)
      {
        throw new ArgumentNullException("unitName");
      }

      return GetUnitServiceByUnitType(unitName.UnitType).GetDependentUnits(unitName);
    }

    /// <summary>
    /// Gets the dependent units.
    /// </summary>
    /// <param name="unit">The unit.</param>
    /// <returns>An enumeration of dependent units.</returns>
    public IEnumerable<IUnitName> GetDependentUnits(UnitBase unit)
    {
      if (unit == null)
      {
        throw new ArgumentNullException("unit");
      }

      return GetUnitServiceByUnitType(unit.UnitType).GetDependentUnits(unit);
    }    
  }
}
