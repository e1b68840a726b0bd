/*
 * Phone numbers split into country code, area code and number, each tagged with the field and info
 * area it came from. The collection groups them and adds the owning record's uid and table
 * caption.
 */
namespace update.Crm.Contracts.Services
{
    using System.Collections.ObjectModel;
    using update.Crm.Contracts;

    public class TelephoneNumber
    {
        public string CountryCode { get; set; }
        public string AreaCode { get; set; }
        public string Number { get; set; }
        public string FieldId { get; set; }
        public string FieldInfoAreaId { get; set; }
    }

    public class TelephoneNumbersCollection : Collection<TelephoneNumber>
    {
        public RecordUid Uid { get; set; }
        public TableCaptionResultItem TableCaption { get; set; }
    }
}
