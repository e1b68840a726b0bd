/*
 * Command describing a stored query to delete through its scope, name, URI and info area.
 */
namespace update.Crm.Contracts.Data
{
  using System;
  using update.Configuration.Contracts;
  using update.Lib.Contracts;

  public interface IDeleteQueryCommand : ICommand
  {
    UnitLookupScope? Scope { get; set; }
    string Name { get; set; }
    Uri Uri { get; set; }
    string InfoAreaId { get; set; }
  }
}
