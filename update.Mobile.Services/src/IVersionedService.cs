namespace update.Mobile.Services
{
  /// <summary>
  /// This object is used for mapping service names and service ids to the correct service implementation.
  /// It also implements a hash code to check if a version change has occured since the last update was requested.
  /// </summary>
  /// <remarks>
  /// Each service should have its own instance of this object.
  /// </remarks>
  public interface IVersionedService
  {
    /// <summary>
    /// Build a unique hashcode for all services.
    /// This hashcode is used to track the used instances on the mobile device.
    /// </summary>
    /// <remarks>Changes if the services have changed.</remarks>
    /// <returns>The current hashcode map.</returns>
    string Version { get; }

    /// <summary>
    /// Append a version info string. This should be an arbitrary free text.
    /// This may be useful to add an instance identifier, etc.
    /// </summary>
    string VersionInfo { get; }

  }
}
