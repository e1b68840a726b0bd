/*
 * Command that saves a query, or a filter when IsFilter is set, at a URI in the chosen storage.
 */
namespace update.Crm.Contracts.Data
{
  using System;
  using update.Lib.Contracts;
  using BusinessObjects;

  public interface ISaveQueryCommand : ICommand
  {
    IQueryCommand QueryCommand { get; set; }

    bool IsFilter { get; set; }

    Uri Uri { get; set; }

    QueryStorageMode SaveStorageMode { get; set; }
  }
}
