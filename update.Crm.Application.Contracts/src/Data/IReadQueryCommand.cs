namespace update.Crm.Contracts.Data
{
  using System;
  using update.Configuration.Contracts;
  using update.Lib.Contracts;
  using BusinessObjects;

  /// <summary>
  /// Loads a saved query found by name or Uri, scope and info area.
  /// </summary>
  public interface IReadQueryCommand : ICommand
  {
    UnitLookupScope? Scope { get; set; }

    string Name { get; set; }

    Uri Uri { get; set; }

    /// <summary>
    /// Query definition as it was stored, before conversion into an IQueryCommand.
    /// </summary>
    object OriginalQueryDefinition { get; }
    string InfoAreaId { get; set; }

    /// <summary>
    /// Indicates, that we're only interested in the meta data of the query, not it's content! 
    /// </summary>
    QueryStorageMode LoadStorageMode { get; set; }

    /// <summary>
    /// Reads from the store the query was saved in.
    /// </summary>
    bool ReadFromSaveStorage { get; set; }


    /// <summary>
    /// Returns the loaded query as a runnable command.
    /// </summary>
    IQueryCommand Execute();
  }
}
