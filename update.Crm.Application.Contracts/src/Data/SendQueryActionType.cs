/*
 * Outcome kinds of a query send action. Error is set apart at 100.
 */
namespace update.Crm.Contracts.Data
{
  public enum SendQueryActionType
  {
    None = 0,
    Created = 1,
    Updated = 2,
    Skipped = 3,
    CreatedFolder = 4,
    Error = 100,
  }
}
