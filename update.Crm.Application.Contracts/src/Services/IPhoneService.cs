/*
 * Contract for the telephony feature. It covers enablement and support flags, phone profiles,
 * number lookup for a record, list-view creation and searches by phone number. IsEnabled is the
 * only settable flag; IsMultisessionEnabled and IsSupported are read-only.
 */
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    public interface IPhoneService
    {
        bool IsMultisessionEnabled { get; }

        bool IsEnabled { get; set; }

        bool IsSupported { get; }

        /// <summary>
        /// The CA1024 suppression here and on the other profile getters keeps them as methods even
        /// though code analysis suggests properties.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        string GetDefaultProfile();

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        string GetDefaultPhoneProfileXml();

        bool SetPhoneTrackRecord();


        TelephoneFindResponse Find(TelephoneFindRequest findRequest);

        IEnumerable<TelephoneNumbersCollection> GetTelephoneNumbers(RecordUid uid, GetTelephoneNumbersOptions options);

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        ICollection<string> GetAdditionalProfiles();

        void SetProfile(string profile);

        ListView CreateView(BuildQueryOptions options);

        PhoneSearchResults SearchRecords(string phoneNumber);
    }
}
