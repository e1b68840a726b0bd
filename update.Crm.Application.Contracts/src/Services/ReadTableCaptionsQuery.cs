using System.Collections.Generic;
using update.Lib.Contracts.Web.Json;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Services
{
  /// <summary>
  /// Caption read driven by a query statement; Link and LinkName are only needed for linked and
  /// file information.
  /// </summary>
  public class ReadTableCaptionsQuery: ReadTableCaptionsBase
  {
    /// <summary>
    /// optional, used for linked and file information.
    /// </summary>
    public LinkRecordUid Link { get; set; }

    /// <summary>
    /// the name of the linked filter, used for linked information.
    /// </summary>
    public string LinkName { get; set; }

    /// <summary>
    /// the query statement.
    /// </summary>
    public string QueryStatement { get; set; }

    /// <summary>
    /// the name to be used for displaying the query.
    /// </summary>
    public string QueryName { get; set; }

    /// <summary>
    /// The logical scope could be provided
    /// </summary>
    public UnitLookupScope? QueryLookupScope { get; set; }

    /// <summary>
    /// the flags.
    /// </summary>
    public int Flags { get; set; }

    /// <summary>
    /// Query onlyro fields will be ignored.
    /// </summary>
    public string[] SortFields { get; set; }

    /// <summary>
    /// Rows passed over before reading starts; together with MaxRows this allows reading page by
    /// page.
    /// </summary>
    public int SkipRows { get; set; }

    /// <summary>
    /// the read rights are ignored.
    /// </summary>
    public bool ReadWithoutRights { get; set; }

    /// <summary>
    /// the delete flag is ignored.
    /// </summary>
    public bool ReadDeletedRecords { get; set; }

    /// <summary>
    /// the same hint mode semantics as for regular queries.
    /// </summary>
    public QueryHintMode HintMode { get; set; }

    /// <summary>
    /// if false the value information is not returned only the display texts are returned.
    /// </summary>
    public bool IncludeValues { get; set; }

    /// <summary>
    /// the same association semantics as for regular queries, e.g. by record.
    /// </summary>
    public QueryAssociationMode AssociationMode { get; set; }

    /// <summary>
    /// Named values for the query; may be null when the query has none.
    /// </summary>
    public IDictionary<string, object> Parameters { get; set; }
  }
}
