/*
 * Answers questions about the current user's rights by passing them to the session's security
 * object, with one exception: configured overrides can force access to individual application
 * types on or off. The override settings are read once, on the first Init of any instance, and
 * kept in a static field that all later instances share.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Collections;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Settings;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
  [Export(typeof(ISecurityService), Scope = "update/Session/CrmBase")]
  internal class SecurityService : ISecurityService, IInitAndDisposableService
  {
    [Setting(Section = "update.crm.base/Services")]
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces")]
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "An instance of this class is created using reflection!")]
    private class Settings
    {
      /// <summary>
      /// Allows to override the permissions for the UIs defined in user rights. Can be used to temporarily deactivate UIs (e.g. during system maintenance).
      /// </summary>
      [Setting(DeserializationType = SettingsDeserializationType.Xml)]
      public XmlSerializableDictionary<ApplicationType, bool> OverrideApplicationAccessRights { get; set; }
    }


    private static Settings _settings;
    private bool _isDisposed;
    private IServiceLocator _services;

    #region Init / Dispose

    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");

      _services = services;

      if (_settings != null)
        return;

      _settings = _services.Get<ISettingsManager>().GetSettings<Settings>(services);
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    #endregion


    public update.Crm.Core.Contracts.IRight[] GetCurrentRights()
    {
      return _services.Get<ISession>().Security.GetCurrentRights();
    }

    /// <summary>
    /// Allow/deny usage of a applicationType (e.g. an UI-Plugin).
    /// </summary>
    /// <param name="applicationType">Type of the application.</param>
    public bool IsAllowedToUse(ApplicationType applicationType)
    {
      // With no settings or no override dictionary, every application type falls back to the
      // session's own rights.
      var overrideApplicationAccessRights = _settings != null ? _settings.OverrideApplicationAccessRights : null;
      if (overrideApplicationAccessRights == null)
        return _services.Get<ISession>().Security.IsAllowedToUse(applicationType);

      bool allow;
      // An entry in the dictionary wins either way; for example, mapping a type to false denies it
      // even when the user's rights allow it, while types without an entry still use the session's
      // answer.
      return overrideApplicationAccessRights.TryGetValue(applicationType, out allow) ? allow : _services.Get<ISession>().Security.IsAllowedToUse(applicationType);
    }

    protected virtual void Dispose(bool isDisposing)
    {
      if (_isDisposed || !isDisposing)
        return;

      // Only the locator is released; the shared settings stay loaded for other instances.
      _services = null;
      _isDisposed = true;
    }
  }
}
