namespace update.Crm.Contracts
{
  /// <summary>
  /// Describes a rep of type resource.
  /// </summary>
  public interface IRepResourceDescriptor : IRepDescriptorBase
  {
  }
}
