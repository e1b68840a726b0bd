namespace update.Crm.Contracts
{
  using System;

  /// <summary>
  /// Provides a security zone in which object rights are respected or ignored.
  /// </summary>
  public interface ISecurityZone : IDisposable
  {
    /// <summary>
    /// Gets a value indicating whether rights to read/write objects
    /// are checked within a security zone.
    /// </summary>
    /// <remarks>
    /// <see langword="true"/> if the object rights are ignored, otherwise, <see langword="false"/>.
    /// </remarks>
    bool IgnoreRights { get; }

    /// <summary>
    /// Gets a value indicating whether switching off the object rights within a security zone
    /// is actually allowed.
    /// </summary>
    bool AllowIgnoreRights { get; }
  }
}
