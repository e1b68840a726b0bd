/*
 * Carries the result of setting one CRM field from one demographic value: an outcome code, plus
 * the exception, record and field it concerns where they apply.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;

namespace update.PlugIns.Lyris.SyncMiddleware.Consumer.Contracts.Processing
{
    public enum LyrisSetFieldByDemographicValueOutcome
    {
        /// <summary>
        /// As the first member it is zero, so an Outcome that was never set reads as InvalidState.
        /// </summary>
        InvalidState,
        Success,
        DemographicNotMapped,
        TargetGroupNotLinkedToActivityExecution,
        MappingPointsToIncompatibleInfoArea,
        InvalidFormat,
        DeniedByFieldRights,
        InvalidCatalogValue,
        NotSupportedFieldDataType,
        CouldNotUpdateInDatabase,
        UnexpectedError,
        // The contact update handler reports these two names; the processor reads them as the two above.
        CrmFieldUpdatedFromDemographicValue = Success,
        CouldNotUpdateDueToRightsViolation = DeniedByFieldRights
    }

    public class LyrisSetFieldByDemographicValueResult
    {
        public LyrisSetFieldByDemographicValueOutcome Outcome { get; set; }
        public Exception Exception { get; set; }
        public RecordUid CrmRecordUid { get; set; }
        public IFieldSchema CrmField { get; set; }
    }
}
