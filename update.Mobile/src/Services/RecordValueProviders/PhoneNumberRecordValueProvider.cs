/*
 * Supplies the "phonenumber" value of a record through the phone service, falling back to an empty
 * string when the record has no number.
 */
namespace update.Mobile.Services.RecordValueProviders
{
    using System.Linq;

    using update.Crm.Contracts.BusinessObjects;
    using update.Crm.Contracts.Services;
    using update.Lib.Contracts;
    using update.Lib.Extensions;

    [Export(Name = "RecordValueProvider/phonenumber")]
    public class PhoneNumberRecordValueProvider : IRecordValueProvider
    {
        /// <summary>
        /// Returns the first number of the first telephone-number collection of the record.
        /// </summary>
        public bool TryGetValue(IBusinessObject businessObject, string valueName, out string value)
        {
            value = null;
            IPhoneService phoneService = businessObject.Session.Services.Get<IPhoneService>();
            var options = new GetTelephoneNumbersOptions();
            var telephoneNumbers = phoneService.GetTelephoneNumbers(businessObject.Uid, options);
            if (telephoneNumbers != null)
            {
                TelephoneNumbersCollection collection = telephoneNumbers.FirstOrDefault();
                if (collection != null)
                {
                    TelephoneNumber telephoneNumber = collection.FirstOrDefault();
                    if (telephoneNumber != null)
                    {
                        value = telephoneNumber.Number;
                    }
                }
            }
            // No number found gives an empty string rather than null, and the method always
            // returns true.
            if (value == null)
            {
                value = string.Empty;
            }
            return true;
        }
    }
}
