/*
 * Reports whether the running application is a demo or an enterprise version by asking the core
 * application on every read. Init must be called with a locator before either flag is read;
 * Dispose drops the locator, after which the flags can no longer be resolved.
 */
using System;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using IApplication = update.Crm.Core.Contracts.IApplication;

namespace update.Crm.Services
{
  [Export(typeof(ILicenseService), Scope = "update/Application/CrmBase")]
  internal sealed class LicenseService : ILicenseService
  {
    private bool _isDisposed;
    private IServiceLocator _services;

    /// <summary>
    /// Looked up on every access, so nothing is cached between calls.
    /// </summary>
    private IApplication CoreApplication
    {
      get { return _services.Get<IApplication>(); }
    }

    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");

      _services = services;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    public bool IsDemoVersion
    {
      get { return CoreApplication.IsDemoVersion; }
    }

    public bool IsEnterpriseVersion
    {
      get { return CoreApplication.IsEnterpriseVersion; }
    }

    private void Dispose(bool isDisposing)
    {
      if (_isDisposed || !isDisposing)
        return;

      _services = null;
      _isDisposed = true;
    }
  }
}
