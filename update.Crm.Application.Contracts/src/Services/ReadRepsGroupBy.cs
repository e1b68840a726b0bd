/*
 * Options for reading reps grouped by a field: an array of rep ids plus one GroupByField that
 * names the info area, field ids, table caption and key.
 */
namespace update.Crm.Contracts.Services
{
  public class GroupByField
  {
    public int[] FieldIds { get; set; }
    public string InfoAreaId { get; set; }
    public string TableCaption { get; set; }
    public string Key { get; set; }
  }

  public class ReadRepsGroupByOptions
  {
    public int[] RepIds { get; set; }
    public GroupByField GroupBy { get; set; }
  }
}
