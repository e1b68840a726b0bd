/*
 * Keeps one Lyris mapping record per mapped CRM field, linked to the activity execution, and
 * translates between those records and LyrisDemographicMapping values. Records reads all mapping
 * records linked to the execution with the four fields in MappingFields. Reading, deleting and
 * adding all go through the execution's link, so the mappings of different executions stay apart.
 * A mapping is identified by its info area id and CRM field id, and its demographic id may be
 * empty.
 */
using System;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.CampaignManagement.Lyris;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Services
{
    /// <summary>
    /// Session-scoped store of an activity execution's CRM field to Lyris demographic mappings: one Lyris mapping record
    /// (LM) linked to the execution for each mapped field, with the demographic (empty while none is chosen) and the
    /// mailing list of the execution's activity.
    /// </summary>
    [Export(typeof(ILyrisDemographicsMappingStorageService), Scope = "update/Session/CrmBase")]
    internal sealed class LyrisDemographicsMappingStorageService : ILyrisDemographicsMappingStorageService, IInitAndDisposableService
    {
        /// <summary>
        /// These are the fields Records selects. The mailing list id is read but never copied into
        /// the returned mappings.
        /// </summary>
        private static readonly int[] MappingFields =
        {
            LyrisMappingFieldIds.InfoAreaId, LyrisMappingFieldIds.CrmFieldId, LyrisMappingFieldIds.LyrisDemographicId, LyrisMappingFieldIds.LyrisMailingListId
        };

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            if (_services != null)
            {
                throw new InvalidOperationException("The service has already been initialized.");
            }

            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        private IBusinessObject[] Records(IBusinessObject activityExecution)
        {
            // Every call queries again, so each read reflects records written or deleted earlier
            // in the session.
            return _services.GetInfoAreaService(InfoAreaIds.LyrisMapping).Find().LinkedTo(activityExecution.Uid.AsLink()).Select(MappingFields).Execute().ToArray();
        }

        public LyrisDemographicMapping[] GetCurrentCrmFieldsToLyrisDemographicsMappings(IBusinessObject activityExecution)
        {
            // An empty demographic field becomes null. This is the inverse of AddNewMapping, which
            // stores null as an empty string, so callers can test for a missing demographic with
            // String.IsNullOrEmpty.
            return Records(activityExecution).Select(r => new LyrisDemographicMapping
            {
                InfoAreaId = r.Get(LyrisMappingFieldIds.InfoAreaId),
                FieldId = r.GetInt32(LyrisMappingFieldIds.CrmFieldId),
                DemographicId = r.IsEmpty(LyrisMappingFieldIds.LyrisDemographicId) ? null : r.Get(LyrisMappingFieldIds.LyrisDemographicId)
            }).ToArray();
        }

        /// <summary>
        /// Deletes every record matching both the mapping's info area and field id, so repeated
        /// records for one field all go. The demographic id plays no part in the match, and a
        /// mapping with no record deletes nothing.
        /// </summary>
        public void Delete(IBusinessObject activityExecution, LyrisDemographicMapping mapping)
        {
            foreach (IBusinessObject record in Records(activityExecution)
                .Where(r => r.Get(LyrisMappingFieldIds.InfoAreaId) == mapping.InfoAreaId && r.GetInt32(LyrisMappingFieldIds.CrmFieldId) == mapping.FieldId))
            {
                record.Delete();
            }
        }

        /// <summary>
        /// Nothing checks for an existing record of the same info area and field, so adding a
        /// mapping twice stores two records.
        /// </summary>
        public void AddNewMapping(IBusinessObject activityExecution, LyrisDemographicMapping mapping)
        {
            var record = new BusinessObject(_services.GetInfoAreaService(InfoAreaIds.LyrisMapping));
            record.Set(LyrisMappingFieldIds.InfoAreaId, mapping.InfoAreaId);
            record.Set(LyrisMappingFieldIds.CrmFieldId, mapping.FieldId);
            record.Set(LyrisMappingFieldIds.LyrisDemographicId, mapping.DemographicId ?? String.Empty);
            // The mailing list is taken from the execution's activity at the time of writing. A
            // later change of the activity's list does not update records already stored.
            record.Set(LyrisMappingFieldIds.LyrisMailingListId, Business.MailingListOf(activityExecution));
            // Creating the record with the execution's link is what lets Records find it later.
            record.New(activityExecution.Uid.AsLink());
        }

        private LyrisBusinessService Business
        {
            // The cast throws InvalidCastException if the registered ILyrisBusinessService is of
            // any other type.
            get { return (LyrisBusinessService)_services.Get<ILyrisBusinessService>(); }
        }
    }
}
