using update.Lib.Contracts.Web.Json;

namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Represents the ReadTableCaptionsLink request option class.
  /// </summary>
  public class ReadTableCaptionsLink : ReadTableCaptionsBase
  {

    /// <summary>
    /// Info area whose records are read through the given link.
    /// </summary>
    public string InfoAreaId { get; set; }

    public LinkRecordUid Link { get; set; }

  }
}
