/*
 * Plain holder for a unit id, its unit type and a label.
 */
namespace update.Configuration.Contracts
{
  public class UnitIdListItem
  {
    public int UnitId { get; set; }
    public UnitType UnitType { get; set; }
    public string Label { get; set; }
  }
}
