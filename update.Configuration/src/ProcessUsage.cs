/*
 * Plain data holder with settable integer ids and two string fields, UnitType and UnitName; it has
 * no behavior or validation.
 */
namespace update.Configuration
{
  internal class ProcessUsage
  {
    public System.Int32 ProcessId { get; set; }
    public System.String UnitType { get; set; }
    public System.Int32 UnitId { get; set; }
    public System.Int32 Sid { get; set; }
    public System.Int32 SecondSubId { get; set; }
    public System.Int32 ConfigId { get; set; }
    public System.Int32 VerticalId { get; set; }
    public System.String UnitName { get; set; }
  }
}
