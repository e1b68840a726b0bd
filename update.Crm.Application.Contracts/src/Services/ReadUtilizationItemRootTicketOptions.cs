namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Options for one info area when deriving the root ticket.
  /// </summary>
  public class ReadUtilizationItemRootTicketOptions
  {
    /// <summary>
    /// The infoarea needed to derive the root ticket
    /// </summary>
    public string InfoAreaId { get; set; }
    public int LinkId { get; set; }
    public int RootLinkId { get; set; }
  }
}
