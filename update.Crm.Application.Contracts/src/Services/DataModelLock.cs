/*
 * Carries a success flag, the affected record id, and the user name, Windows user name and
 * computer name for a data model lock.
 */
using System;

namespace update.Crm.Contracts.Services
{
  public class DataModelLock
  {
    public Boolean Success { get; set; }

    public RecordId RecordId { get; set; }
    public String UserName { get; set; }
    public String WinUserName { get; set; }
    public String WinComputerName { get; set; }
  }
}
