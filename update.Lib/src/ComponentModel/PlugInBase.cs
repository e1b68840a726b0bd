/*
 * Base plug-in with a one-way state machine (Created, Initialized, Loaded, Disposed), enforced by
 * the explicit IPlugIn members around the virtual Init, Load and Dispose hooks.
 */
namespace update.Lib.ComponentModel
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.Xml.XPath;
  using Contracts.Hosting;
  using Contracts.Services;

  public class PlugInBase : IPlugIn
  {
    public PlugInBase()
    {
      State = PlugInState.Created;
      Services = null;
    }

    public PlugInState State { get; private set; }

    protected IServiceContainer Services { get; private set; }

    void IPlugIn.Init(IServiceContainer services, XPathNavigator settingsNavigator)
    {
      if (State != PlugInState.Created) {
        throw Exception(PlugInState.Initialized);
      }
      // Services is set before the hook runs, so Init overrides can use it. State advances only
      // after the hook returns, so a throwing hook leaves the plug-in in Created.
      Services = services;
      Init(settingsNavigator);
      State = PlugInState.Initialized;
    }

    void IPlugIn.Load()
    {
      if (State != PlugInState.Initialized) {
        throw Exception(PlugInState.Loaded);
      }
      Load();
      State = PlugInState.Loaded;
    }

    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "alternative call structure would be much uglier")]
    public void Dispose()
    {
      OnDispose(true);
      GC.SuppressFinalize(this);
    }

    protected void OnDispose(bool isDisposing)
    {
      // Dispose is idempotent and allowed from any state; after it, Init and Load both throw.
      if (State == PlugInState.Disposed) {
        return;
      }
      Dispose(isDisposing);
      Services = null;
      State = PlugInState.Disposed;
    }

    protected virtual void Init(XPathNavigator settingsNavigator) {}

    protected virtual void Load() {}

    protected virtual void Dispose(bool isDisposing) { }

    private InvalidOperationException Exception(PlugInState to)
    {
      // The message names the target state: calling Load from Created reads "can not be loaded
      // because its current state is 'Created'".
      return new InvalidOperationException(
        $"The plugin {GetType().FullName} can not be {to.ToString().ToLower(CultureInfo.CurrentCulture)} because its current state is '{State}'");
    }
  }
}
