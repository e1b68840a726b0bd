/*
 * Declares the abstract base shared by all table caption read requests, plus the workflow-driven
 * variant; the JsonType attributes on the base list the eight request types that derive from it.
 */
using update.Lib.Contracts.Web.Json;

namespace update.Crm.Contracts.Services {
  [JsonType(typeof(ReadTableCaptionsRecords))]
  [JsonType(typeof(ReadTableCaptionsLink))]
  [JsonType(typeof(ReadTableCaptionsLinkName))]
  [JsonType(typeof(ReadTableCaptionsLinked))]
  [JsonType(typeof(ReadTableCaptionsFavorites))]
  [JsonType(typeof(ReadTableCaptionsFilter))]
  [JsonType(typeof(ReadTableCaptionsWorkflow))]
  [JsonType(typeof(ReadTableCaptionsQuery))]
  public abstract class ReadTableCaptionsBase {

    protected ReadTableCaptionsBase() { 
      //By default there is no limit
      this.MaxRows = -1;
    }

    public string TableCaptionName { get; set; }

    public string[] AlternativeTableCaptionNames { get; set; }

    /// <summary>
    /// Starts at -1 from the protected constructor, so every request reads without a limit unless
    /// the caller sets this.
    /// </summary>
    public int MaxRows { get; set; }

  }

  public class ReadTableCaptionsWorkflow : ReadTableCaptionsBase {

    /// <summary>
    /// The workflow request to run; the record is passed to it under RecordParameterName.
    /// </summary>
    public ExecuteWorkflowRequest Workflow { get; set; }

    public string RecordParameterName { get; set; }

    public string InfoAreaId { get; set; }
  }

}
