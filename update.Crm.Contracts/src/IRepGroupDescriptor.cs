namespace update.Crm.Contracts
{
  /// <summary>
  /// Holds the rep group information.
  /// </summary>
  public interface IRepGroupDescriptor : IRepDescriptorBase
  {
    /// <summary>
    /// Gets the leader rep id.
    /// </summary>
    int LeaderId { get; }
  }
}
