namespace update.Lib.ComponentModel
{
  using Contracts.Services;

  /// <summary>
  /// Builds the service containers of the host: the root (application) container, the session and
  /// operation containers below it, and plain child containers.
  /// </summary>
  public static class ServiceContainerFactory
  {
    public static readonly ServiceScope ApplicationScope = ServiceScope.Root + "Application";
    public static readonly ServiceScope SessionScope = ServiceScope.Root + "Session";
    public static readonly ServiceScope OperationScope = ServiceScope.Root + "Operation";

    /// <summary>
    /// The root container: scope "update" with "update/Application" begun.
    /// </summary>
    public static IServiceContainer CreateRootContainer()
    {
      var container = new ServiceContainer(ServiceScope.Root);
      container.BeginScope(ApplicationScope);
      return container;
    }

    public static IServiceContainer CreateContainer(IServiceLocator parent)
    {
      return new ServiceContainer(parent);
    }

    public static IServiceContainer CreateSessionContainer(IServiceLocator parent)
    {
      return new ServiceContainer(parent, SessionScope);
    }

    public static IServiceContainer CreateOperationContainer(IServiceLocator parent)
    {
      return new ServiceContainer(parent, OperationScope);
    }
  }
}
