namespace update.Crm.Contracts
{
  using System.Collections.Generic;

  using update.Lib.Contracts.Annotations;

  /// <summary>
  /// Provides read access to rep data.
  /// </summary>
  public interface IReps
  {
    /// <summary>
    /// Gets a dictionary that provides information about users accessed by user id.
    /// </summary>
    IDictionary<int, IRepUserDescriptor> Users { get; }

    /// <summary>
    /// Gets a dictionary that provides information about groups accessed by rep group id.
    /// </summary>
    IDictionary<int, IRepGroupDescriptor> Groups { get; }
    
    /// <summary>
    /// Gets a dictionary that provides information about resources accessed by user id.
    /// </summary>
    IDictionary<int, IRepResourceDescriptor> Resources { get; }

    /// <summary>
    /// Tries to get information about the rep specified. 
    /// </summary>
    /// <remarks>
    /// Use this method together with the special rep helper methods "IsMe" etc. when using 
    /// special rep ids from <see cref="SpecialRepId"/>. Examples:
    /// <code>
    /// [CanBeNull]
    /// IRepUserDescriptor TryGetSpecialRepDescriptor(int repId)
    /// {
    ///   var specialRepId = (SpecialRepId)repId;
    ///   if (specialRepId == SpecialRepId.Group) 
    ///   {
    ///     var descriptor = this.TryGetGroup(contact.RepId);
    ///     return descriptor != null ? descriptor.CloneAsUser() : null;
    ///   }
    ///   if (specialRepId.IsMe())
    ///   {
    ///     return this.TryGetRep(this.Session.User.RepId);
    ///   }
    ///   if (specialRepId == SpecialRepId.GroupLeader)
    ///   {
    ///     var descriptor = this.TryGetGroup(this.Session.User.RepGroupId);
    ///     return descriptor != null ? this.TryGetRep(descriptor.LeaderId) : null;
    ///   }
    ///   if (specialRepId == SpecialRepId.Deputy)
    ///   {
    ///     var descriptor = this.TryGetRep(this.Session.User.RepId);
    ///     return descriptor != null ? this.TryGetRep(descriptor.DeputyId) : null;
    ///   }
    ///   return null; // CurrentRep, All, None or invalid.
    /// }
    /// </code>
    /// </remarks>
    /// <param name="repId">
    /// The rep Id of the rep. Usually values from <see cref="SpecialRepId"/>.
    /// </param>
    /// <returns>Information about the specified rep.</returns>
    [CanBeNull]
    IRepDescriptorBase TryGetRep(int repId);

    /// <summary>
    /// Tries to get information about the group specified. 
    /// </summary>
    /// <remarks>
    /// Use this method together with the special rep helper methods "IsMe" etc. when using 
    /// special rep ids from <see cref="SpecialRepId"/>. Examples:
    /// <code>
    /// [CanBeNull]
    /// IRepUserDescriptor TryGetSpecialRepDescriptor(int repId)
    /// {
    ///   var specialRepId = (SpecialRepId)repId;
    ///   if (specialRepId == SpecialRepId.Group) 
    ///   {
    ///     var descriptor = this.TryGetGroup(contact.RepId);
    ///     return descriptor != null ? descriptor.CloneAsUser() : null;
    ///   }
    ///   if (specialRepId.IsMe())
    ///   {
    ///     return this.TryGetRep(this.Session.User.RepId);
    ///   }
    ///   if (specialRepId == SpecialRepId.GroupLeader)
    ///   {
    ///     var descriptor = this.TryGetGroup(this.Session.User.RepGroupId);
    ///     return descriptor != null ? this.TryGetRep(descriptor.LeaderId) : null;
    ///   }
    ///   if (specialRepId == SpecialRepId.Deputy)
    ///   {
    ///     var descriptor = this.TryGetRep(this.Session.User.RepId);
    ///     return descriptor != null ? this.TryGetRep(descriptor.DeputyId) : null;
    ///   }
    ///   return null; // CurrentRep, All, None or invalid.
    /// }
    /// </code>
    /// </remarks>
    /// <param name="repId">
    /// The rep Id of the rep. Usually values from <see cref="SpecialRepId"/>.
    /// </param>
    /// <returns>Information about the specified rep.</returns>
    [CanBeNull]
    IRepDescriptorBase TryGetGroup(int repId);

    /// <summary>
    /// Tries to get information about the resource specified. 
    /// </summary>
    /// <remarks>
    /// Use this method together with the special rep helper methods "IsMe" etc. when using 
    /// special rep ids from <see cref="SpecialRepId"/>. Examples:
    /// <code>
    /// [CanBeNull]
    /// IRepUserDescriptor TryGetSpecialRepDescriptor(int repId)
    /// {
    ///   var specialRepId = (SpecialRepId)repId;
    ///   if (specialRepId == SpecialRepId.Group) 
    ///   {
    ///     var descriptor = this.TryGetGroup(contact.RepId);
    ///     return descriptor != null ? descriptor.CloneAsUser() : null;
    ///   }
    ///   if (specialRepId.IsMe())
    ///   {
    ///     return this.TryGetRep(this.Session.User.RepId);
    ///   }
    ///   if (specialRepId == SpecialRepId.GroupLeader)
    ///   {
    ///     var descriptor = this.TryGetGroup(this.Session.User.RepGroupId);
    ///     return descriptor != null ? this.TryGetRep(descriptor.LeaderId) : null;
    ///   }
    ///   if (specialRepId == SpecialRepId.Deputy)
    ///   {
    ///     var descriptor = this.TryGetRep(this.Session.User.RepId);
    ///     return descriptor != null ? this.TryGetRep(descriptor.DeputyId) : null;
    ///   }
    ///   return null; // CurrentRep, All, None or invalid.
    /// }
    /// </code>
    /// </remarks>
    /// <param name="repId">
    /// The rep Id of the rep. Usually values from <see cref="SpecialRepId"/>.
    /// </param>
    /// <returns>Information about the specified rep.</returns>
    [CanBeNull]
    IRepDescriptorBase TryGetResource(int repId);

    /// <summary>
    /// Gets all members of a group or org group.
    /// </summary>
    /// <param name="repId">Group rep id.</param>
    /// <param name="recursive">Include members of nested groups.</param>
    /// <returns>Topologically sorted list of all members.</returns>
    IEnumerable<IRepDescriptorBase> GetMembers(int repId, bool recursive);
    
    /// <summary>
    /// Gets groups for a rep.
    /// </summary>
    /// <param name="rep">The rep.</param>
    /// <returns>A list of group descriptors.</returns>
    IList<IRepGroupDescriptor> GetGroupsOf(IRepDescriptorBase rep);
  }
}
