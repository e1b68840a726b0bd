#region Using Directives

using System.Collections.Generic;

using update.Lib.Contracts.Annotations;

#endregion

namespace update.Mobile.Services
{
  /// <summary>
  /// Provides an interface to get a service interface for calling a service.
  /// </summary>
  /// <remarks>
  /// This class can be used to cache the services and the service configuration.
  /// </remarks>
  public interface IMobileServicesProvider
  {

    #region Get services methods

    /// <summary>
    /// Get a list of available service names.
    /// </summary>
    /// <returns>Names of services.</returns>
    IEnumerable<string> ServiceNames { get; }

    /// <summary>
    /// Get the service implementation for the current session by its name.
    /// </summary>
    /// <param name="serviceName">Name of the service to get.</param>
    /// <returns>Service instance for the current session.</returns>
    IMobileService TryGetService([NotNull] string serviceName);

    #endregion

  }
}
