/*
 * Runs named processes by registering each one, wrapped in a host, as a service in the session's
 * container under an id built from the process name. Creating a process registers the host and
 * then, for handlers implementing IProcess, calls Start with that host. Looking a process up
 * returns the wrapped handler, and ending one removes the host from the container. A disposed host
 * calls the handler's End and then disposes the handler, where the handler supports those.
 */
using System;
using System.Globalization;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Crm.Services
{
  [Export(typeof(IProcessService), Scope = "update/Session/CrmBase")]
  internal sealed class ProcessService : IProcessService
  {
    /// <summary>
    /// Internal implementation that executes the process handlers. Is disposed when the process is removed.
    /// </summary>
    private sealed class ProcessHost : update.Lib.Contracts.IProcessHost
    {
      private bool IsDisposed { get; set; }
      public object Instance { get; set; }
      public string ProcessId { get; set; }
      public IServiceLocator Services { get; set; }

      private void End()
      {
        var handler = Instance;
        var handlerAsProcess = handler as update.Lib.Contracts.IProcess;
        if (handlerAsProcess != null)
        {
          try
          {
            handlerAsProcess.End();
          }
          catch (Exception ex)
          {
            // Failures from End are logged and swallowed unless they corrupt state, so disposing
            // the handler below still runs.
            if (ex.IsCorruptingState())
              throw;

            Log.Current.Error(LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Failed to end process '{0}'. Continuing...", ProcessId), ex);
          }
        }

        var disposableHandler = handler as IDisposable;
        if (disposableHandler != null)
          disposableHandler.Dispose();
      }

      public void Dispose()
      {
        if (IsDisposed)
          return;

        GC.SuppressFinalize(this);
        // Flagged before End runs, so a second Dispose, even one reached from inside End, returns
        // at once.
        IsDisposed = true;

        End();
        Instance = null;
      }
    }

    /// <summary>
    /// Used when CreateProcess is called with ServiceScope.None.
    /// </summary>
    private static readonly ServiceScope _defaultServiceScope = (ServiceScope)"update/Session/CrmBase/PreLogout";

    private bool _isDisposed;
    private IServiceContainer _services;

    public void Init(IServiceLocator services)
    {
      if (services == null)
        throw new ArgumentNullException("services");

      // Cast to the container type because processes are added to and removed from it.
      _services = (IServiceContainer)services;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    public object CreateProcess(string processId, ServiceId serviceId, ServiceScope scope)
    {
      // The new instance gets its dependencies composed before it is registered and started.
      var instance = _services.Get<IServiceFactory>().CreateInstance(serviceId);
      _services.Compose(instance);

      CreateProcess(processId, instance, scope);

      return instance;
    }

    public void CreateProcess(string processId, object instance, ServiceScope scope)
    {
      if (processId == null)
        throw new ArgumentNullException("processId");

      var serviceId = ToServiceId(processId);
      // Ids are unique: a second process with the same name fails before anything is registered.
      if (_services.TryGet(serviceId) != null)
        throw new ArgumentException("A process with the specified id already exists.");

      var processHost = new ProcessHost { ProcessId = processId, Instance = instance, Services = _services };

      if (scope == ServiceScope.None)
        scope = _defaultServiceScope;

      // The container owns the host, and the process is registered before Start, so TryGetProcess
      // already finds it while Start runs.
      _services.Add(new update.Lib.Contracts.Services.Service { Instance = processHost, OwnedBy = ServiceOwnership.Container, Scope = scope, Id = serviceId });
      var processInstance = instance as update.Lib.Contracts.IProcess;
      if (processInstance != null)
        processInstance.Start(processHost);
    }

    public object TryGetProcess(string processId)
    {
      var processHost = _services.TryGet<ProcessHost>(ToServiceId(processId));
      return processHost != null ? processHost.Instance : null;
    }

    public void EndProcess(string processId)
    {
      var serviceId = ToServiceId(processId);
      _services.Remove(serviceId);
    }

    private void Dispose(bool isDisposing)
    {
      if (_isDisposed || !isDisposing)
        return;

      _services = null;
      _isDisposed = true;
    }

    private static ServiceId ToServiceId(string processId)
    {
      // For example, the process id "Import" becomes the service id "Processes/Import".
      return (ServiceId)string.Format(CultureInfo.InvariantCulture, "Processes/{0}", processId);
    }
  }
}
