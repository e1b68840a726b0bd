/*
 * Table caption read request driven by a filter statement or filter name, with an optional link,
 * sort fields, rows to skip, rights and deleted-record overrides, hint and association modes, and
 * named parameters.
 */
using update.Lib.Contracts.Web.Json;

namespace update.Crm.Contracts.Services {
  public class ReadTableCaptionsFilter : ReadTableCaptionsBase {

    //optional, used for linked and file information
    public LinkRecordUid Link { get; set; }

    public string LinkName { get; set; }

    public string FilterStatement { get; set; }

    public string FilterName { get; set; }

    public int Flags { get; set; }

    public string[] SortFields { get; set; }

    /// <summary>
    /// A plain int, so it defaults to 0 and no rows are skipped unless it is set.
    /// </summary>
    public int SkipRows { get; set; }

    public bool ReadWithoutRights { get; set; }

    public bool ReadDeletedRecords { get; set; }

    public QueryHintMode HintMode { get; set; }

    public bool IncludeValues { get; set; }

    public QueryAssociationMode AssociationMode { get; set; }

    public System.Collections.Generic.IDictionary<string, object> Parameters { get; set; }
  }
}
