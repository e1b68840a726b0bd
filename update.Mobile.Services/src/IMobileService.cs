#region Using Directives

#endregion

namespace update.Mobile.Services
{
  /// <summary>
  /// Implements a mobile service access interface.
  /// Provides methods to access a mobile service.
  /// </summary>
  public interface IMobileService : IVersionedService
  {
    #region Service methods

    /// <summary>
    /// Process a request. The request can be a literal read, write, or link.
    /// </summary>
    /// <param name="context">Context containing necessary server objects and request arguments.</param>
    void ProcessRequest(RequestContext context);

    #endregion

    /// <summary>
    /// The service supports execution in an asynchronous method.
    /// </summary>
    bool SupportsAsynchronousExecution { get; }
  }
}
