/*
 * Returns two record identifiers, one in Uid and one in AccountUid.
 */
namespace update.Crm.Contracts.Services
{
  public class GetAccountResponse
  {
    public RecordUid Uid { get; set; }

    public RecordUid AccountUid { get; set; }
  }
}
