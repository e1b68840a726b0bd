/*
 * Turns calendar requests into queries over CRM info areas. Each provider id is resolved by
 * GetProvider into a BusinessObjectCalendarProvider for one info area whose service implements
 * IDateTimeIntervalInfoArea. That provider builds a find command from the fixed filters, the
 * provider's own filter statement, an interval filter and a rep filter, and maps each record to a
 * CalendarItem. ReadCalendarItems merges and sorts the items of all providers, and SaveItem writes
 * an item's start and end back to its record. The only shared state is the service locator that
 * Init stores, and every provider is built anew from it on each call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Filter = update.Crm.Filters.Filter;
using ISession = update.Crm.Core.Contracts.ISession;

namespace update.Crm.Services.Calendar
{
    /// <summary>
    /// The calendar's items come from its providers: a provider "CalendarProviders/InfoAreaId/XX" gives the records of
    /// an info area whose records span a time interval (appointments MA, to-dos TD, absences...), those that overlap the
    /// options' range or days, of the options' reps (a rep id, or a rep's name), passing the provider's filter statement
    /// and the fixed filters. An item's id is its record id. Init must run before any other member is used.
    /// </summary>
    [Export(typeof(ICalendarService), Scope = "update/Session/CrmBase")]
    internal sealed class CalendarService : ICalendarService, IInitAndDisposableService
    {
        /// <summary>
        /// Set once by Init and cleared by Dispose; every provider gets its info areas and session
        /// through it.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            // A second Init is refused while a locator is held, but after Dispose has reset the
            // field, Init may run again.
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

        /// <summary>
        /// The items of every provider of the options, ordered by their start; at most ItemLimit when it is above 0.
        /// </summary>
        public IEnumerable<CalendarItem> ReadCalendarItems(CalendarOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            if (options.Providers == null || options.Providers.Count == 0)
            {
                throw new ArgumentException("Failed to read calendar items! No calendar provider was specified.", "options");
            }
            // ToList runs every provider's query here, and the limit below then applies to the
            // merged, sorted list. For example, two providers with 5 items each and ItemLimit 3
            // give the 3 earliest of all 10. An unknown provider id throws only when the query
            // reaches it, so providers listed before it have already been queried.
            IEnumerable<CalendarItem> items = options.Providers
                .SelectMany(provider => GetProvider(provider.Id).Read(provider, options))
                .OrderBy(item => item.Start)
                .ToList();
            // An ItemLimit of 0 or below means no limit.
            return options.ItemLimit > 0 ? items.Take(options.ItemLimit).ToList() : items;
        }

        /// <summary>
        /// The item of the provider's record; null when the record does not exist or (with options) lies outside the
        /// options' range or days.
        /// </summary>
        public CalendarItem ReadCalendarItem(string providerId, string id, string tableCaption, CalendarOptions options = null)
        {
            return GetProvider(providerId).ReadCalendarItem(id, tableCaption, options);
        }

        /// <summary>
        /// Writes the item's start and end to the provider's record.
        /// </summary>
        public void SaveItem(CalendarItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            GetProvider(item.ProviderId).SaveCalendarItem(item);
        }

        private BusinessObjectCalendarProvider GetProvider(string providerId)
        {
            // The provider id must begin with the prefix (ordinal, so case-sensitive). Whatever
            // follows it is taken as the info area id.
            string prefix = CalendarProviderConstants.BusinessObjectProviderPrefix;
            if (providerId == null || !providerId.StartsWith(prefix, StringComparison.Ordinal))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read calendar items! The calendar provider '{0}' does not exist.", providerId), "providerId");
            }
            string infoAreaId = providerId.Substring(prefix.Length);
            // An info area whose service does not implement the interval interface comes back null
            // here and is rejected.
            var infoArea = _services.GetInfoAreaService(infoAreaId) as IDateTimeIntervalInfoArea;
            if (infoArea == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read calendar items! The records of info area '{0}' have no date and time interval.", infoAreaId), "providerId");
            }
            // A fresh provider is built on each call, so nothing is cached between calls.
            return new BusinessObjectCalendarProvider(_services, providerId, infoAreaId, infoArea);
        }

        /// <summary>
        /// The calendar items of one info area's records.
        /// </summary>
        private sealed class BusinessObjectCalendarProvider : ICalendarProvider
        {
            private readonly IServiceLocator _services;
            private readonly string _infoAreaId;
            private readonly IDateTimeIntervalInfoArea _interval;

            public BusinessObjectCalendarProvider(IServiceLocator services, string id, string infoAreaId, IDateTimeIntervalInfoArea interval)
            {
                _services = services;
                Id = id;
                _infoAreaId = infoAreaId;
                _interval = interval;
            }

            public string Id { get; private set; }

            /// <summary>
            /// Contacts get extra fields, a participant match in the rep filter and a subject
            /// fallback for the caption.
            /// </summary>
            private bool IsContact
            {
                get { return _infoAreaId == InfoAreaIds.Contact; }
            }

            /// <summary>
            /// Reads without provider options, so no provider filter is applied and the table
            /// caption is null.
            /// </summary>
            public IEnumerable<CalendarItem> ReadCalendarItems(CalendarOptions options)
            {
                return Read(null, options);
            }

            public IEnumerable<CalendarItem> Read(CalendarProviderOptions provider, CalendarOptions options)
            {
                // Only the interval fields, the rep field and the contact fields are loaded,
                // because these are all that ToItem and Caption read.
                IFindCommand find = _services.GetInfoAreaService(_infoAreaId).Find().Select(FieldIds());
                IQueryNode root = find.Query.Statement.Root;
                // Named fixed filters are applied to the query root first; a null list counts as
                // empty.
                foreach (string filterName in options.FixedFilterNames ?? new string[0])
                {
                    root.ApplyFilter(_services, filterName);
                }
                if (provider != null && !string.IsNullOrEmpty(provider.Filter))
                {
                    root.ApplyFilter(QueryStatementParser.Parse(provider.Filter).Root);
                }
                // The interval and rep filters are ANDed onto any filter already set. RepFilter
                // returns null when no rep restriction applies, and Intervals throws when the
                // options give neither days nor a range.
                find.Filter = Filter.Combine(BooleanOperator.And, find.Filter, Filter.Combine(BooleanOperator.And, IntervalFilter(options), RepFilter(options.Reps)));
                find.LimitTo(-1).Execute();
                string tableCaption = provider == null ? null : provider.TableCaption;
                return find.Results.Select(bo => ToItem(bo, tableCaption)).ToList();
            }

            public CalendarItem ReadCalendarItem(string id, string tableCaption, CalendarOptions options = null)
            {
                // A malformed id throws, while a well-formed id of a missing record yields null.
                RecordId recordId = RecordId.FromString(id);
                if (!recordId.IsValid)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read calendar item! '{0}' is not a record id.", id), "id");
                }
                IBusinessObject bo = _services.GetInfoAreaService(_infoAreaId).Read(recordId, FieldIds());
                if (bo == null)
                {
                    return null;
                }
                CalendarItem item = ToItem(bo, tableCaption);
                // The item is kept if it overlaps any interval: it must start before the
                // interval's end and end at or after its start. With an interval from 9:00 to
                // 10:00, an item from 10:00 to 11:00 is dropped, but one from 8:00 to 9:00 is
                // kept.
                if (options != null && !Intervals(options).Any(interval => item.Start < interval.End && item.End >= interval.Start))
                {
                    return null;
                }
                return item;
            }

            public void SaveCalendarItem(CalendarItem item)
            {
                DateTimeIntervalFieldIds fields = _interval.FieldIds;
                // Only the interval fields are read. A missing record throws instead of being
                // created.
                IBusinessObject bo = _services.GetInfoAreaService(_infoAreaId).Read(RecordId.FromString(item.Id), fields);
                if (bo == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to save calendar item! Record '{0}' of info area '{1}' does not exist.", item.Id, _infoAreaId), "item");
                }
                // Date fields receive the date part and time fields the time of day. A start of
                // 14:30 puts the day into the start date and 14:30 into the start time. Time
                // fields with a negative id are absent from the info area and are skipped.
                bo.Set(fields.StartDateFieldId, item.Start.Date);
                bo.Set(fields.EndDateFieldId, item.End.Date);
                if (fields.StartTimeFieldId >= 0)
                {
                    bo.Set(fields.StartTimeFieldId, item.Start.TimeOfDay);
                }
                if (fields.EndTimeFieldId >= 0)
                {
                    bo.Set(fields.EndTimeFieldId, item.End.TimeOfDay);
                }
                bo.Update();
            }

            private IEnumerable<int> FieldIds()
            {
                // Negative ids mark interval fields that the info area lacks. Distinct drops a
                // field named twice, for instance the rep field if it is also an interval field.
                IEnumerable<int> fields = _interval.FieldIds.Items().Where(id => id >= 0);
                int repFieldId = RepFieldId;
                if (repFieldId >= 0)
                {
                    fields = fields.Concat(new[] { repFieldId });
                }
                if (IsContact)
                {
                    fields = fields.Concat(new[]
                    {
                        ContactFieldIds.Contact, ContactFieldIds.Status, ContactFieldIds.Participants, ContactFieldIds.Purpose,
                        ContactFieldIds.Private, ContactFieldIds.IsSerialContact, ContactFieldIds.Subject
                    });
                }
                return fields.Distinct().ToArray();
            }

            /// <summary>
            /// Contacts always use RepID. Other areas have a rep field only when they implement
            /// IAssignedToRep, and -1 means none, which turns off the rep filter and leaves RepId
            /// at 0.
            /// </summary>
            private int RepFieldId
            {
                get
                {
                    if (IsContact)
                    {
                        return ContactFieldIds.RepID;
                    }
                    var assigned = _interval as IAssignedToRep;
                    return assigned == null ? -1 : assigned.RepFieldId;
                }
            }

            private IEnumerable<DateTimeInterval> Intervals(CalendarOptions options)
            {
                // Days take precedence over the range: each day becomes one interval from its
                // midnight to the next, whatever time of day it carries. The range is used, and
                // checked for presence and order, only when no days are given.
                if (options.Days != null && options.Days.Count > 0)
                {
                    return options.Days.Select(day => new DateTimeInterval { Start = day.Date, End = day.Date.AddDays(1) });
                }
                if (options.Range == null)
                {
                    throw new ArgumentException("Failed to read calendar items! Neither a range nor days were specified.", "options");
                }
                if (options.Range.End < options.Range.Start)
                {
                    throw new ArgumentException("Failed to read calendar items! The range ends before it starts.", "options");
                }
                return new[] { options.Range };
            }

            private IFilterNode IntervalFilter(CalendarOptions options)
            {
                return Intervals(options).BuildTimeFilter(_interval.FieldIds, TimeSpan.Zero, true);
            }

            /// <summary>
            /// The records of the reps (or, for appointments, with one of them among the participants); each rep is
            /// given by its id or its name.
            /// </summary>
            private IFilterNode RepFilter(IList<string> reps)
            {
                // Returns no filter when no reps are asked for or the info area has no rep field.
                int repFieldId = RepFieldId;
                if (reps == null || reps.Count == 0 || repFieldId < 0)
                {
                    return null;
                }
                ISession session = _services.Get<ISession>();
                var repIds = new List<int>();
                foreach (string rep in reps)
                {
                    int repId;
                    // A numeric entry is used as a rep id as it stands. Any other entry is matched
                    // case-insensitively against the session's rep names, and every rep with that
                    // name is added.
                    if (int.TryParse(rep, NumberStyles.Integer, CultureInfo.InvariantCulture, out repId))
                    {
                        repIds.Add(repId);
                    }
                    else
                    {
                        repIds.AddRange(session.GetSalesReps().Where(r => string.Equals(r.Name, rep, StringComparison.OrdinalIgnoreCase)).Select(r => r.Id));
                    }
                }
                // Throws only when no entry resolves at all; a name that matches no rep is dropped
                // if another entry resolved.
                if (repIds.Count == 0)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read calendar items! There is no rep '{0}'.", string.Join(", ", reps)), "reps");
                }
                return Filter.Or(repIds.Select(repId =>
                {
                    string value = repId.ToString(CultureInfo.InvariantCulture);
                    IFilterNode filter = Filter.Equals(repFieldId, value);
                    // For contacts a rep also matches when its id occurs anywhere in the
                    // participant id field; rep 12 gives the pattern "*12*".
                    return IsContact ? Filter.Or(filter, Filter.Equals(ContactFieldIds.ParticipantID, "*" + value + "*")) : filter;
                }));
            }

            private CalendarItem ToItem(IBusinessObject bo, string tableCaption)
            {
                // RepId is 0 when the info area has no rep field or the field is empty.
                var item = new CalendarItem
                {
                    ProviderId = Id,
                    Id = bo.Uid.RecordId.ToString(),
                    Uid = bo.Uid,
                    Start = _interval.GetStart(bo),
                    End = _interval.GetEnd(bo),
                    Caption = Caption(bo, tableCaption),
                    RepId = RepFieldId >= 0 ? bo.GetInt32(RepFieldId, 0) : 0
                };
                if (IsContact)
                {
                    // These contact values default to 0 when the field is empty.
                    item.Type = bo.GetInt32(ContactFieldIds.Contact, 0);
                    item.Status = bo.GetInt32(ContactFieldIds.Status, 0);
                    item.Purpose = bo.GetInt32(ContactFieldIds.Purpose, 0);
                    item.Participants = bo.Get(ContactFieldIds.Participants);
                    item.IsPrivate = bo.GetBoolean(ContactFieldIds.Private);
                    item.IsRecurring = bo.GetBoolean(ContactFieldIds.IsSerialContact);
                }
                return item;
            }

            /// <summary>
            /// The text of the table caption (the provider's, else the info area's); for appointments without one their
            /// subject.
            /// </summary>
            private string Caption(IBusinessObject bo, string tableCaption)
            {
                var captions = _services.Get<ITableCaptionService>();
                var builder = captions.CreateBuilder();
                // Uses the table caption given by the provider, or the info area's default when
                // none is given.
                builder.TableCaption = captions.GetConfigurationUnitOrDefault(_infoAreaId, tableCaption);
                string text = builder.Build(bo.Uid).Text;
                // Only contacts fall back to their subject, and only when the caption text is
                // empty.
                return string.IsNullOrEmpty(text) && IsContact ? bo.Get(ContactFieldIds.Subject) : text;
            }
        }
    }
}
