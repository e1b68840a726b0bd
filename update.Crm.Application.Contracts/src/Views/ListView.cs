using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Xml.Serialization;
using update.Lib.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Contracts.Data;
using update.Configuration.Contracts;
using update.Crm.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Crm.Contracts.Schema;

namespace update.Crm.Contracts.Views {
  /// <summary>
  /// The listview returned by <see cref="IListViewBuilder.BuildListView"/>
  /// </summary>
  [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
  public class ListView {
    /// <summary>
    /// Sets/gets <see cref="T:IQueryResultSet"/> containing the result rows
    /// </summary>
    public IQueryResultSet ResultSet { get; set; }

    /// <summary>
    /// Sets/gets  <see cref="T:FieldControl"/> containing the column headers
    /// </summary>
    public FieldControl FieldControl { get; set; }

    /// <summary>
    /// Sets/gets the flag if there are more rows in the database that have not been returned
    /// </summary>
    public bool MoreRowsExist { get; set; }

    /// <summary>
    /// Sets/gets the flag if the maximum number of rows (hints=tooManyRows) is reached
    /// </summary>
    public bool TooManyRowsExist { get; set; }

    /// <summary>
    /// if the number of rows is counted, this is set
    /// </summary>
    public int NumberOfRows { get; set; }

    /// <summary>
    /// infoarea of the (flat) result
    /// </summary>
    public string InfoAreaId { get; set; }

    /// <summary>
    /// skip this many rows before returning the resultset
    /// </summary>
    public int SkipRows { get; set; }

    /// <summary>
    /// Caption set from the query body attribute caption
    /// </summary>
    public string Caption { get; set; }

    /// <summary>
    /// The query (which might be the result of queryBody, queryFilter and queryFilterExpression) used 
    /// </summary>
    public IQueryCommand Query { get; set; }

    /// <summary>
    /// Triggers returned as configured in the field control that should be re-evaluated
    /// </summary>
    public TriggerFields Triggers { get; set; }

    public IDictionary<RecordUid, IList<ConditionalRight>> ConditionalRights { get; set; }

    public IDictionary<string, string> CustomData { get; set; }
  } // class ListView
}
