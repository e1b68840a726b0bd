/*
 * Command that runs a query in the background. It stores the result under ResultSetName, either as
 * a result set or as a CSV file according to StorageMode. The result can be private, belongs to
 * the given rep and the run starts at StartAt.
 */
namespace update.Crm.Contracts.Data
{
  using System;
  using update.Lib.Contracts;
  using BusinessObjects;

  public interface IExecuteQueryInBackgroundCommand : ICommand
  {
    IQueryCommand QueryCommand { get; set; }

    string ResultSetName { get; set; }

    int UpdateServerRepId { get; set; }

    bool ResultSetIsPrivate { get; set; }

    /// <summary>
    /// Default: Now
    /// </summary>
    TimeSpan? StartAt { get; set; }

    /// <summary>
    /// Default: <see cref="QueryResultStorageMode.QueryResultSet"/>
    /// </summary>
    QueryResultStorageMode StorageMode { get; set; }

    IBusinessObject Todo { get; set; }
  }
}
