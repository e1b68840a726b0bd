namespace update.Crm.Contracts
{
  /// <summary>
  /// Holds the general rep group and rep user information.
  /// </summary>
  public interface IRepDescriptorBase
  {
    /// <summary>
    /// Gets or sets the user or group name.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Gets or sets the rep id of the user or group.
    /// </summary>
    int RepId { get; set; }

    /// <summary>
    /// Gets or sets the tenant id.
    /// </summary>
    int TenantId { get; set; }

    /// <summary>
    /// Gets or sets the inactive flag.
    /// </summary>
    bool Inactive { get; set; }

    /// <summary>
    /// Gets or sets the internal flag.
    /// </summary>
    bool Internal { get; set; }

    /// <summary>
    /// Gets or sets the no access flag.
    /// </summary>
    bool NoAccess { get; set; }

    /// <summary>
    /// Gets or sets the organization group id.
    /// </summary>
    int OrgGroupId { get; set; }
  }
}
