namespace update.Crm.Contracts
{
  /// <summary>
  /// Holds the rep user information.
  /// </summary>
  public interface IRepUserDescriptor : IRepDescriptorBase
  {
    /// <summary>
    /// Gets the superior rep id.
    /// </summary>
    int SuperiorId { get; }

    /// <summary>
    /// Gets the deputy rep id.
    /// </summary>
    int DeputyId { get; }
  }
}
