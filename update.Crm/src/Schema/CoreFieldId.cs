/*
 * Gives fixed numeric ids, from 4003 to 4026, to fields that many tables share; the field-id
 * classes reuse these numbers, such as TenantNo 4003, Currency 4005, and New through UpdTime at
 * 4010 to 4016.
 */
namespace update.Crm.Schema
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// No member equals zero, so a default CoreFieldId names no field.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "This is distinct set of field ids. There is no null value!")]
    public enum CoreFieldId
    {
        TenantNo = 4003,
        TenantName = 4004,
        Currency = 4005,
        LinkTableId = 4006,
        LinkStatNo = 4007,
        LinkSeqNo = 4008,
        LinkReference = 4009,
        New = 4010,
        Update = 4011,
        /// <summary>
        /// The field-id classes use this same value 4012 under the name Astnr.
        /// </summary>
        NewStatNo = 4012,
        IsDeleted = 4013,
        IsCommunicated = 4014,
        NewDateTime = 4015,
        UpdateDateTime = 4016,
        ExternalSystem = 4017,
        ExternalKey = 4018,
        MatchupScore = 4019,
        MatchupText1 = 4020,
        MatchupText2 = 4021,
        CorporateCurrency = 4024,
        CorporateCurrencyExchangeRate = 4025,
        CorporateCurrencyExchangeDate = 4026
    }
}
