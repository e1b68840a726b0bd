/*
 * Options for telephone number lookup that can be cloned.
 */
namespace update.Crm.Contracts.Services
{
    using System;

    public class GetTelephoneNumbersOptions : ICloneable
    {
        public GetTelephoneNumbersOptions()
        {
            // FieldId starts at -1 instead of the int default 0.
            this.FieldId = -1;
        }

        public int FieldId { get; set; }
        public bool GenericPhoneField { get; set; }
        public string TableCaptionName { get; set; }

        public object Clone()
        {
            // Copies all three properties into a new instance; they are ints, bools and strings,
            // so nothing mutable is shared.
            return new GetTelephoneNumbersOptions()
                   {
                       FieldId = this.FieldId,
                       GenericPhoneField = this.GenericPhoneField,
                       TableCaptionName = this.TableCaptionName,
                   };
        }
    }
}
