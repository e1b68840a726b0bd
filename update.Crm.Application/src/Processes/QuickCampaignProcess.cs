using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Processes
{
    /// <summary>
    /// This class supports creating quick campaigns.
    /// </summary>
    public sealed class QuickCampaignProcess
    {
        /// <summary>
        /// The process name used in the process queue.
        /// </summary>
        public const string ProcessName = "QuickCampaign";

        // records
        private string _campaignNameFormat = "Quick Campaign '{0}'";
        private RecordId _campaignRecordId = RecordId.Invalid;
        private string _activityNameFormat = "Quick Campaign Activity '{0}'";
        private RecordId _activityRecordId = RecordId.Invalid;
        private RecordId _mailingFormatRecordId = RecordId.Invalid;

        /// <summary>
        /// RecordUid of campaign that was created (<see cref="System.Guid.Empty" /> if none was created).
        /// </summary>
        public RecordUid CampaignRecordUid { get; set; }

        /// <summary>
        /// RecordUid of activity that was created (<see cref="System.Guid.Empty" /> if none was created).
        /// </summary>
        public RecordUid ActivityRecordUid { get; set; }

        /// <summary>
        /// FileName or DocumentKey of mailing format.
        /// </summary>
        public string TemplateDocumentKeyOrFileName { get; set; }

        /// <summary>
        /// The campaign type to be set.
        /// </summary>
        public string CampaignType { get; set; }

        /// <summary>
        /// Format to use for campaign name.
        /// </summary>
        public string CampaignNameFormat
        {
            get { return _campaignNameFormat; }
            set { _campaignNameFormat = value; }
        }

        /// <summary>
        /// Format to use for activity name.
        /// </summary>
        public string ActivityNameFormat
        {
            get { return _activityNameFormat; }
            set { _activityNameFormat = value; }
        }

        /// <summary>
        /// The mailing format catalog to be used.
        /// </summary>
        public RecordId MailingFormatRecordId
        {
            get { return _mailingFormatRecordId; }
            set { _mailingFormatRecordId = value; }
        }

        /// <summary>
        /// The activity type to be set.
        /// </summary>
        public string ActivityType { get; set; }

        /// <summary>
        /// List of records used in campaign.
        /// </summary>
        public RecordUid[] Records { get; set; }

        /// <summary>
        /// The quick campaign's name (naming and linking to groups will use this).
        /// </summary>
        public string QuickCampaignName { get; set; }

        /// <summary>
        /// Name of mailing format to be used.
        /// </summary>
        public string MailingFormatName { get; set; }

        /// <summary>
        /// Gets the merge data before the mail merge is executed (may be changed depending on mail merge options)
        /// </summary>
        public IList<MailMergeRecordData> MergeData { get; set; }

        /// <summary>
        /// The options to be used when merging.
        /// </summary>
        public MailMergeDocumentOptions MailMergeOptions { get; set; }

        // records

        /// <summary>
        /// RecordId of campaign that was created (<see cref="RecordId.Invalid" /> if none was created).
        /// </summary>
        public RecordId CampaignRecordId
        {
            get { return _campaignRecordId; }
            set { _campaignRecordId = value; }
        }

        /// <summary>
        /// RecordId of activity that was created (<see cref="RecordId.Invalid" /> if none was created).
        /// </summary>
        public RecordId ActivityRecordId
        {
            get { return _activityRecordId; }
            set { _activityRecordId = value; }
        }

        /// <summary>
        /// Creates the campaign.
        /// </summary>
        /// <param name="services">The service locator.</param>
        /// <param name="createAppointments">if set to <c>true</c> contact appointments are created</param>
        /// <param name="createMailings">if set to <c>true</c> mailings are created</param>
        /// <exception cref="System.NotSupportedException">If no usable records are given an exception is thrown.</exception>
        public void Create(IServiceLocator services, bool createAppointments, bool createMailings)
        {
            Requires.NotNull(services, "services");

            // Records is checked before conversion so that a null array fails here with a clear
            // message instead of inside the LINQ call in ConvertRecords.
            if (Records == null || Records.Length == 0)
                throw new NotSupportedException("Creating quick campaign without any records is not supported.");

            // ToArray forces the conversion once, so linked-record lookups are not repeated when
            // the contacts are enumerated again for mailings and appointments.
            var contacts = ConvertRecords(Records, services).ToArray();

            // ToArray never returns null, so only the empty case can trigger here: every record
            // was dropped because no company or person could be found for it.
            if (contacts == null || contacts.Length == 0)
                throw new NotSupportedException("None of the specified records where related to a company/person record.");

            // The mail merge runs before any database record is created, and it may fill in
            // QuickCampaignName, which is then used for the campaign and activity names.
            CreateMailMerge(services, Records);

            // we don't need to create database records
            if (string.IsNullOrEmpty(CampaignNameFormat))
                return;

            IBusinessObject campaign = CreateCampaignRecord(services, QuickCampaignName);
            CampaignRecordUid = campaign.Uid;
            CampaignRecordId = campaign.Uid.RecordId;

            // we don't need to create database records
            if (string.IsNullOrEmpty(ActivityNameFormat))
                return;

            IBusinessObject activity = CreateActivityRecord(campaign, QuickCampaignName);
            ActivityRecordUid = activity.Uid;
            ActivityRecordId = activity.Uid.RecordId;

            // Mailings and appointments link to the converted contacts, not to the original
            // Records, so each one is tied to a company or person record.
            if (createMailings)
                CreateMailingRecords(activity, contacts);

            if (createAppointments)
                CreateAppointmentRecords(activity, contacts);
        }

        private void CreateMailMerge(IServiceLocator services, IList<RecordUid> recordUids)
        {
            // mail merge template document
            MailMergeProcess process = new MailMergeProcess
            {
                MailingFormatName = MailingFormatName,
                MailingFormatRecordId = MailingFormatRecordId,
                Uids = recordUids,
                Options = MailMergeOptions
            };
            process.Execute(services);

            // A name given by the caller wins; otherwise the name of the mailing format resolved
            // by the merge is used.
            if (string.IsNullOrEmpty(QuickCampaignName))
                QuickCampaignName = process.MailingFormatName;

            TemplateDocumentKeyOrFileName = process.TemplateDocumentKeyOrFileName;
            MergeData = process.MergeData;
        }

        private IBusinessObject CreateCampaignRecord(IServiceLocator services, string quickCampaignName)
        {
            // With the default format and the name "Spring", the campaign name becomes "Quick
            // Campaign 'Spring'".
            string campaignName = !string.IsNullOrEmpty(CampaignNameFormat) ? string.Format(CultureInfo.CurrentCulture, CampaignNameFormat, quickCampaignName) : quickCampaignName;

            var campaignInfoArea = services.GetInfoAreaService("CM");
            var principal = services.Get<ICrmBaseSession>().User;

            var campaign = new Campaign(campaignInfoArea)
                           {
                               CatalogValueEncoding = CatalogValueEncoding.None,
                               CampStart = DateTime.Today,
                               CampEnd = DateTime.Today,
                               RepID = principal.RepId,
                               CampStatus = string.Format(CultureInfo.InvariantCulture, "#{0}", 2),
                           };

            if (!string.IsNullOrEmpty(CampaignType))
                campaign.CampType = CampaignType;

            // If both the format and the quick campaign name are empty, CampName is left unset
            // rather than set to an empty string.
            if (!string.IsNullOrEmpty(campaignName))
                campaign.CampName = campaignName;

            var command = campaignInfoArea.CreateCommand<INewCommand>();
            // CreateNewCatalogValues lets a CampaignType text that is not yet in the catalog be
            // added instead of being rejected.
            command.CreateNewCatalogValues = true;
            command.BusinessObject = campaign;
            command.Execute();

            return campaign;
        }

        private IBusinessObject CreateActivityRecord(IBusinessObject campaign, string quickCampaignName)
        {
            // Create only reaches this point with a non-empty ActivityNameFormat, so the fallback
            // to the plain name is used only when this method is called directly.
            string activityName = !string.IsNullOrEmpty(ActivityNameFormat) ? string.Format(CultureInfo.CurrentCulture, ActivityNameFormat, quickCampaignName) : quickCampaignName;

            var activityInfoArea = campaign.InfoArea.Services.GetInfoAreaService("AK");

            var activity = new Activity(activityInfoArea)
                           {
                               CatalogValueEncoding = CatalogValueEncoding.None,
                               ActName = activityName,
                               ActStatus = string.Format(CultureInfo.CurrentCulture, "#{0}", 2),
                           };
            if (!string.IsNullOrEmpty(ActivityType))
                activity.Set(2, ActivityType);

            // create initial data
            if (activityInfoArea != null)
            {
                var command = activityInfoArea.CreateCommand<INewCommand>();
                {
                    command.BusinessObject = activity;
                    command.CreateNewCatalogValues = true;
                    // Linking the activity to the campaign on creation makes it the campaign's
                    // child.
                    command.Links = new IBusinessObjectLink[] { campaign.AsLink() };
                    command.Execute();
                }
            }
            return activity;
        }

        // only these info areas are valid relationships for mailings and activities, convert any other uid relationship
        private static readonly string[] _validInfoAreaIds = { "KP", "CP", "PE", "FI" };

        internal static IEnumerable<RecordUid> ConvertRecords(IEnumerable<RecordUid> recordUids, IServiceLocator services)
        {
            // ReSharper disable ConvertClosureToMethodGroup
            return recordUids.Select(r => ConvertRecord(r, services)).Where(r => r.IsValid);
            // ReSharper restore ConvertClosureToMethodGroup
        }

        private static RecordUid ConvertRecord(RecordUid uid, IServiceLocator services)
        {
            // Records already in a valid area are kept as they are, with no lookup.
            if (_validInfoAreaIds.Contains(uid.InfoAreaId))
                return uid;

            var infoArea = services.GetInfoAreaService(uid.InfoAreaId);

            // if we don't have virtual info area, find a valid buddy
            if (!infoArea.Schema.IsVirtualInfoArea)
            {
                // The candidate areas are tried in array order and the first linked record found
                // wins; if none is found, the result is Invalid.
                return _validInfoAreaIds
                    .Select(id => infoArea.GetLinkedRecord(uid.RecordId, "$Link[" + id + "]"))
                    .FirstOrDefault(r => r.IsValid, RecordUid.Invalid);
            }

            // get the translated value
            uid = RecordUid.From(infoArea.Schema.BaseInfoAreaId(), uid.RecordId);
            if (_validInfoAreaIds.Contains(uid.InfoAreaId))
                return uid;

            // find a valid buddy of the base info area
            infoArea = services.GetInfoAreaService(uid.InfoAreaId);
            return _validInfoAreaIds
                .Select(id => infoArea.GetLinkedRecord(uid.RecordId, "$Link[" + id + "]"))
                .FirstOrDefault(r => r.IsValid, RecordUid.Invalid);
        }

        private static void CreateMailingRecords(IBusinessObject activity, IEnumerable<RecordUid> recordUids)
        {
            var services = activity.InfoArea.Services;

            // The link array is reused for every record: slot 0 always holds the activity and slot
            // 1 is overwritten for each contact.
            var links = new IBusinessObjectLink[2];
            links[0] = activity.AsLink();

            // create initial data
            foreach (var uid in recordUids)
            {
                var mailing = new Mailing(services);

                links[1] = uid.AsLink();
                mailing.New(links);
            }
        }

        private static void CreateAppointmentRecords(IBusinessObject activity, IEnumerable<RecordUid> recordUids)
        {
            // This is the catalog code for a normal appointment, written as "#2" in the contact
            // type field.
            const int appointmentTypeNormalAppointment = 2;

            var services = activity.InfoArea.Services;

            var links = new IBusinessObjectLink[2];
            links[0] = activity.AsLink();

            // create initial data
            foreach (var uid in recordUids)
            {
                var contact = new Contact(services);
                contact.Set(ContactFieldIds.Contact, "#" + appointmentTypeNormalAppointment);
                links[1] = uid.AsLink();
                contact.New(links);
            }
        }
    }
}
