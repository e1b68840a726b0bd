/*
 * Value kinds a contact field can have: string, nullable date-time or date-time.
 */
namespace update.Crm.Contracts.ContactsSynchronization
{
  public enum ExchangeContactFieldType
  {
    String,
    NullableDateTime,
    DateTime
  }
}
