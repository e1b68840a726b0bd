/*
 * Holds the text of one entry in a unit's history.
 */
namespace update.Configuration.Contracts.Services {
  public class UnitHistoryInfo {
    public string Text {
      get; set;
    }
  }
}
