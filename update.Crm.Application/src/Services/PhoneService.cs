using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Contracts.Views;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.InfoAreaServices;
using update.Crm.Links;
using update.Crm.Processes;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services
{
    /// <summary>
    /// Telephony of the session: the core's standard phone profile, the rep's phone profiles (fields
    /// TelephoneStandardProfile and TelephoneProfiles of the rep, ";" between the names), the core's search of phone
    /// numbers and e-mail addresses, and the telephone numbers of a record: its fields that have telephone details,
    /// with the country and area code of the record that holds the prefixes. Phone use is enabled while the core has a
    /// profile and the rep one of his own; the web configuration value Phone.MultisessionEnabled lets every session of a
    /// user take calls, else the session that set the phone track record last. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IPhoneService), Scope = "update/Session/CrmBase")]
    internal sealed class PhoneService : IPhoneService, IInitAndDisposableService
    {
        private const string RepInfoAreaId = "ID", CompanyInfoAreaId = "FI";
        private const string StandardProfileField = "TelephoneStandardProfile", ProfilesField = "TelephoneProfiles";

        /// <summary>Of each core application, the session that takes the calls of each user (by user name).</summary>
        private static readonly ConditionalWeakTable<object, Dictionary<string, int>> PhoneSessions = new ConditionalWeakTable<object, Dictionary<string, int>>();

        private IServiceLocator _services;
        private string _profile;
        private bool? _isEnabled;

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

        private ISession CoreSession
        {
            get { return _services.Get<ISession>(); }
        }

        public bool IsMultisessionEnabled
        {
            get
            {
                var configuration = (IWebConfigurationValueService)_services.Get<IConfigurationSession>().Configuration;
                return string.Equals(configuration.GetWebConfigValue("Phone.MultisessionEnabled", "false"), "true", StringComparison.OrdinalIgnoreCase);
            }
        }

        public bool IsSupported
        {
            get { return !string.IsNullOrEmpty(GetDefaultPhoneProfileXml()); }
        }

        /// <summary>
        /// Set for the session, else while the core has a profile and the rep one of his own; not while another session
        /// of the user holds the phone track record (unless every session may take calls).
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                int trackingSession;
                bool otherSessionTracks = !IsMultisessionEnabled && TrackingSessions.TryGetValue(CoreSession.UserName, out trackingSession) && trackingSession != CoreSession.SessionId;
                return !otherSessionTracks && IsEnabledForSession;
            }
            set { _isEnabled = value; }
        }

        private bool IsEnabledForSession
        {
            get { return _isEnabled ?? (IsSupported && !string.IsNullOrEmpty(GetDefaultProfile())); }
        }

        private Dictionary<string, int> TrackingSessions
        {
            get { return PhoneSessions.GetValue(CoreSession.Application, application => new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)); }
        }

        /// <summary>
        /// The profile set for the session, else the rep's standard profile.
        /// </summary>
        public string GetDefaultProfile()
        {
            return _profile ?? RepValue(StandardProfileField);
        }

        public string GetDefaultPhoneProfileXml()
        {
            return CoreSession.Telephone.GetStandardProfileXml();
        }

        public ICollection<string> GetAdditionalProfiles()
        {
            return RepValue(ProfilesField).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).ToList();
        }

        /// <summary>
        /// The session works with one of the rep's profiles, and phone use is enabled.
        /// </summary>
        public void SetProfile(string profile)
        {
            if (profile != RepValue(StandardProfileField) && !GetAdditionalProfiles().Contains(profile))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to set the phone profile! '{0}' is no phone profile of the rep.", profile), "profile");
            }
            _profile = profile;
            _isEnabled = true;
        }

        /// <summary>
        /// This session takes the user's calls (unless every session may): false while phone use is not enabled for it.
        /// </summary>
        public bool SetPhoneTrackRecord()
        {
            if (!IsEnabledForSession)
            {
                return false;
            }
            if (!IsMultisessionEnabled)
            {
                lock (TrackingSessions)
                {
                    TrackingSessions[CoreSession.UserName] = CoreSession.SessionId;
                }
            }
            return true;
        }

        public TelephoneFindResponse Find(TelephoneFindRequest findRequest)
        {
            if (findRequest == null)
            {
                throw new ArgumentNullException("findRequest");
            }
            return CoreSession.Telephone.Find(findRequest);
        }

        /// <summary>
        /// The telephone numbers of the record (of its field FieldId when that is set); with GenericPhoneField also those
        /// of its company.
        /// </summary>
        public IEnumerable<TelephoneNumbersCollection> GetTelephoneNumbers(RecordUid uid, GetTelephoneNumbersOptions options)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to read telephone numbers! A valid record uid must be specified.", "uid");
            }
            options = options ?? new GetTelephoneNumbersOptions();
            var collections = new List<TelephoneNumbersCollection> { ReadNumbers(uid, options) };
            if (options.GenericPhoneField && uid.InfoAreaId != CompanyInfoAreaId && _services.GetInfoAreaService(uid.InfoAreaId).Schema.GetLinkedInfoArea(CompanyInfoAreaId) != null)
            {
                IBusinessObject company = new BusinessObject(_services, uid).GetLinkedBusinessObject(LinkTools.FormatLinkName(CompanyInfoAreaId));
                if (company != null)
                {
                    collections.Add(ReadNumbers(company.Uid, new GetTelephoneNumbersOptions { TableCaptionName = options.TableCaptionName }));
                }
            }
            return collections;
        }

        /// <summary>
        /// The records whose phone numbers (or, for an address with "@", e-mail addresses) the number's digits match.
        /// </summary>
        public PhoneSearchResults SearchRecords(string phoneNumber)
        {
            TelephoneFindResponse response = Find(Request(phoneNumber));
            return new PhoneSearchResults
            {
                Uids = (response.Matches ?? new RecordReference[0]).Select(match => match.ToRecordUid()).ToArray(),
                SimilarHits = response.SimilarResults
            };
        }

        /// <summary>
        /// The list of the records whose phone number (or e-mail address) is the value of the options' first field filter:
        /// of each info area that has telephone fields, the fields of its table caption and its telephone fields.
        /// </summary>
        public ListView CreateView(BuildQueryOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            FieldFilter filter = (options.Filters ?? new FieldFilter[0]).FirstOrDefault(f => !string.IsNullOrEmpty(f.Value));
            if (filter == null)
            {
                throw new ArgumentException("Failed to look up the phone number! The options hold no field filter with the number.", "options");
            }
            PhoneEmailSearchBase search = filter.Value.Contains("@") ? (PhoneEmailSearchBase)new EmailSearch() : new PhoneSearch();
            search.MaxRows = options.MaxRows > 0 ? options.MaxRows : 10;
            search.SkipRows = options.SkipRows;
            search.CatalogValueEncoding = options.CatalogValueEncoding;
            search.Templates = Templates();
            PhoneEmailSearchResults results = search is EmailSearch ? ((EmailSearch)search).Find(_services, filter.Value) : ((PhoneSearch)search).Find(_services, filter.Value);
            return new ListView
            {
                ResultSet = results.ResultSet,
                MoreRowsExist = results.MoreRowsExist,
                NumberOfRows = results.ResultSet == null ? 0 : results.ResultSet.Rows.Count,
                SkipRows = options.SkipRows
            };
        }

        private static TelephoneFindRequest Request(string phoneNumberOrEmail)
        {
            if (string.IsNullOrEmpty(phoneNumberOrEmail))
            {
                throw new ArgumentException("Failed to search the phone number! No number was specified.", "phoneNumberOrEmail");
            }
            return new TelephoneFindRequest
            {
                FindType = phoneNumberOrEmail.Contains("@") ? TelephoneFindType.Email : TelephoneFindType.Phone,
                SearchFor = phoneNumberOrEmail,
                EnableFuzzySearch = true
            };
        }

        private List<BusinessObjectTemplate> Templates()
        {
            var captions = _services.Get<ITableCaptionService>();
            var templates = new List<BusinessObjectTemplate>();
            IDatabaseSchema database = _services.Get<IDatabaseSchema>();
            foreach (IInfoAreaSchema schema in database.InfoAreaIds.Select(id => database[id]))
            {
                int[] phoneFields = schema.Fields.Where(f => f.TelephoneDetails != null).Select(f => f.FieldId).ToArray();
                if (phoneFields.Length == 0)
                {
                    continue;
                }
                TableCaption caption = captions.GetConfigurationUnitOrDefault(schema.InfoAreaId);
                IEnumerable<int> captionFields = caption == null || caption.Fields == null ? Enumerable.Empty<int>()
                    : caption.Fields.Where(f => string.IsNullOrEmpty(f.InfoAreaId) || f.InfoAreaId == schema.InfoAreaId).Select(f => f.FieldId);
                IInfoAreaService infoArea = _services.GetInfoAreaService(schema.InfoAreaId);
                templates.Add(new BusinessObjectTemplate(infoArea) { OutputFields = new OutputFieldsCollection(infoArea, captionFields.Concat(phoneFields).Distinct()) });
            }
            return templates;
        }

        private TelephoneNumbersCollection ReadNumbers(RecordUid uid, GetTelephoneNumbersOptions options)
        {
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
            List<IFieldSchema> fields = infoArea.Schema.Fields.Where(f => f.TelephoneDetails != null && (options.FieldId < 0 || f.FieldId == options.FieldId)).ToList();
            IBusinessObject bo = infoArea.Read(uid.RecordId, fields.Select(f => f.FieldId));
            if (bo == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read telephone numbers! The record {0} does not exist.", uid), "uid");
            }
            var captions = _services.Get<ITableCaptionService>();
            var builder = captions.CreateBuilder();
            builder.TableCaption = captions.GetConfigurationUnitOrDefault(uid.InfoAreaId, options.TableCaptionName);
            var collection = new TelephoneNumbersCollection { Uid = uid, TableCaption = builder.Build(uid) };
            foreach (IFieldSchema field in fields.Where(f => !string.IsNullOrEmpty(bo.Get(f.FieldId))))
            {
                IBusinessObject prefixes = PrefixRecord(uid, field.TelephoneDetails);
                collection.Add(new TelephoneNumber
                {
                    Number = bo.Get(field.FieldId),
                    FieldId = field.FieldId.ToString(CultureInfo.InvariantCulture),
                    FieldInfoAreaId = uid.InfoAreaId,
                    CountryCode = prefixes == null || field.TelephoneDetails.CountryCodeFieldId < 0 ? string.Empty : prefixes.Get(field.TelephoneDetails.CountryCodeFieldId),
                    AreaCode = prefixes == null || field.TelephoneDetails.AreaCodeFieldId < 0 ? string.Empty : prefixes.Get(field.TelephoneDetails.AreaCodeFieldId)
                });
            }
            return collection;
        }

        /// <summary>
        /// The record that holds the number's prefixes: the record itself or its linked record of the prefix info area.
        /// </summary>
        private IBusinessObject PrefixRecord(RecordUid uid, TelephoneFieldSchemaDetails details)
        {
            int[] prefixFields = new[] { details.CountryCodeFieldId, details.AreaCodeFieldId }.Where(id => id >= 0).ToArray();
            if (string.IsNullOrEmpty(details.PrefixInfoAreaId) || prefixFields.Length == 0)
            {
                return null;
            }
            if (details.PrefixInfoAreaId == uid.InfoAreaId)
            {
                return _services.GetInfoAreaService(uid.InfoAreaId).Read(uid.RecordId, prefixFields);
            }
            IBusinessObject linked = new BusinessObject(_services, uid).GetLinkedBusinessObject(LinkTools.FormatLinkName(details.PrefixInfoAreaId));
            return linked == null ? null : _services.GetInfoAreaService(details.PrefixInfoAreaId).Read(linked.Uid.RecordId, prefixFields);
        }

        /// <summary>
        /// A field of the user's rep record; empty when the rep info area has no such field.
        /// </summary>
        private string RepValue(string fieldName)
        {
            IInfoAreaService reps = _services.GetInfoAreaService(RepInfoAreaId);
            int fieldId;
            if (!reps.Schema.TryGetFieldId(fieldName, out fieldId))
            {
                return string.Empty;
            }
            IBusinessObject rep = reps.Read(RecordId.FromInt64(CoreSession.RepId), fieldId);
            return rep == null ? string.Empty : rep.Get(fieldId) ?? string.Empty;
        }
    }
}
