/*
 * Plans a rep's visits from stored appointments and suggested visits. The commands handed out by
 * CreateCommand hold their own parameters and call back into the service's private helpers. These
 * helpers read appointments and suggestions, turn them into VisitPlanItem objects and chain each
 * visit's journey from the one before. ReadPlan is the shared path: it finds the rep's
 * appointments of a day, reads each one in full together with its linked company for the location,
 * and orders them by start. The optimize, suggestion and read commands build on ReadPlan, while
 * AddToRoute and RemoveFromRoute write single appointments, and the suggestion conversion reuses
 * AddToRoute.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Contracts.VisitPlanning;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Geolocation;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Services
{
    /// <summary>
    /// The visit planning of the web application: a rep's plan of a day is the rep's appointments (MA) of that day in
    /// the order of their start, each at the location (latitude, longitude) of its company, with the distance and the
    /// journey time (at <see cref="KilometresPerHour"/>) from the visit before. Optimizing orders the visits of the day
    /// so that each next visit is the nearest one (from the first visit on) and moves them one after the other, from
    /// the first visit's start on, keeping their durations. Adding to the route makes an appointment of the rep
    /// linked to the given records; removing deletes it. Suggestions (SV) are suggested visits of the rep, one an hour
    /// from the period's start, at each company (passing the custom filter statements) that has no appointment of the
    /// rep in the period; a plan includes the day's suggestions, and an appointment is made of each suggestion of a
    /// period (the suggestion is deleted). Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IVisitPlanningService), Scope = "update/Session/CrmBase")]
    internal sealed class VisitPlanningService : IVisitPlanningService, IInitAndDisposableService
    {
        /// <summary>
        /// Turns distance into journey time: 25 km take 25 / 50 = 0.5 h, that is 30 minutes.
        /// </summary>
        private const double KilometresPerHour = 50.0;
        /// <summary>
        /// Field ids read on company records for the visit location; a location is taken only when
        /// the latitude field is not empty.
        /// </summary>
        private const int CompanyLatitude = 89;
        private const int CompanyLongitude = 90;

        /// <summary>
        /// Set by Init and cleared by Dispose; the nested commands reach it through their service,
        /// so a command created before Dispose cannot run after it.
        /// </summary>
        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public TCommand CreateCommand<TCommand>() where TCommand : ICommand<object>
        {
            // Each supported interface maps to a new command bound to this service; any other
            // type, including other ICommand types, throws NotSupportedException.
            object command = null;
            if (typeof(TCommand) == typeof(IReadVisitPlanCommand))
            {
                command = new ReadVisitPlanCommand(this);
            }
            else if (typeof(TCommand) == typeof(IOptimizePlanCommand))
            {
                command = new OptimizePlanCommand(this);
            }
            else if (typeof(TCommand) == typeof(ICreateSuggestionsCommand))
            {
                command = new CreateSuggestionsCommand(this);
            }
            else if (typeof(TCommand) == typeof(IDeleteSuggestionsCommand))
            {
                command = new DeleteSuggestionsCommand(this);
            }
            else if (typeof(TCommand) == typeof(ICreateContactFromSuggestionsCommand))
            {
                command = new CreateContactFromSuggestionsCommand(this);
            }
            if (command == null)
            {
                throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture,
                    "Failed to create the command {0}! The visit planning has no such command.", typeof(TCommand).Name));
            }
            return (TCommand)command;
        }

        public VisitPlanItem AddToRoute(AddToRouteOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }
            // At least one non-null, valid link is required; invalid entries among valid ones are
            // skipped when Links is assigned below.
            if (options.Links == null || !options.Links.Any(link => link != null && link.IsValid))
            {
                throw new ArgumentException("Failed to add the visit to the route! No company or person was specified.", "options");
            }

            IInfoAreaService contacts = _services.GetInfoAreaService(InfoAreaIds.Contact);
            // Without an end, the appointment lasts one hour, so a 09:00 start ends at 10:00; only
            // the end's time of day is stored, so an end on another date loses its date.
            DateTime end = options.EndDate ?? options.StartDate.AddHours(1);
            var bo = new BusinessObject(contacts);
            // The rep id is stored as invariant text so that it matches the filter ReadPlan builds
            // from the same id.
            bo.Set(ContactFieldIds.RepID, options.RepId.ToString(CultureInfo.InvariantCulture));
            bo.Set(ContactFieldIds.Date, options.StartDate.Date);
            bo.Set(ContactFieldIds.Time, options.StartDate.TimeOfDay);
            bo.Set(ContactFieldIds.EndTime, end.TimeOfDay);

            var command = contacts.CreateCommand<INewCommand>();
            command.BusinessObject = bo;
            command.Links = options.Links.Where(link => link != null && link.IsValid).Select(link => link.AsLink()).ToList();
            NewResult result = command.Execute();
            // The new record is read back through ToItem without a predecessor, so the returned
            // item is an origin with zero distance.
            return ToItem(result.BusinessObject.Uid, null);
        }

        public VisitPlanItem RemoveFromRoute(RemoveFromRouteOptions options)
        {
            if (options == null || !options.Uid.IsValid)
            {
                throw new ArgumentException("Failed to remove the visit from the route! No visit was specified.", "options");
            }

            // Read before deleting so that the caller gets the visit's data; a uid whose record no
            // longer exists returns null and deletes nothing.
            VisitPlanItem item = ToItem(options.Uid, null);
            if (item == null)
            {
                return null;
            }
            new BusinessObject(_services.GetInfoAreaService(options.Uid.InfoAreaId), options.Uid.RecordId).Delete();
            // These flags mark only the returned object, because the record is already deleted.
            item.IsPartOfRoute = false;
            item.IsModified = true;
            return item;
        }

        private VisitPlan ReadPlan(int repId, DateTime date, string contactFilterName, bool includeContacts)
        {
            // The date is cut to its day; with includeContacts false, the plan has no visits at
            // all.
            var plan = new VisitPlan { RepId = repId, Date = date.Date, Visits = new List<VisitPlanItem>() };
            if (!includeContacts)
            {
                return plan;
            }

            IFindCommand find = _services.GetInfoAreaService(InfoAreaIds.Contact).Find().Select(ContactFieldIds.Date);
            if (!string.IsNullOrEmpty(contactFilterName))
            {
                // A named contact filter narrows the query first, and the rep and date conditions
                // are then ANDed onto whatever filter the find already has.
                find.Query.Statement.Root.ApplyFilter(_services, contactFilterName);
            }
            // The date is matched in yyyyMMdd text form, so the time of day in date plays no part.
            find.Filter = Filter.And(find.Filter, Filter.And(
                Filter.Equals(ContactFieldIds.RepID, repId.ToString(CultureInfo.InvariantCulture)),
                Filter.Equals(ContactFieldIds.Date, date.ToString("yyyyMMdd", CultureInfo.InvariantCulture))));
            find.LimitTo(-1).Execute();

            VisitPlanItem previous = null;
            // Each hit is read again in full by ToItem, and records that vanish in the meantime
            // are dropped; sorting by start makes the journey chain follow the day's order.
            foreach (VisitPlanItem item in find.Results.Select(bo => ToItem(bo.Uid, null)).Where(item => item != null).OrderBy(item => item.StartDate))
            {
                // Needed because ToItem was given no predecessor; this links each visit to the one
                // before it in start order.
                SetJourney(previous, item);
                plan.Visits.Add(item);
                previous = item;
            }
            return plan;
        }

        private VisitPlanItem ToItem(RecordUid uid, VisitPlanItem previous)
        {
            // All fields are read because the item needs the link uids as well as the start and
            // the end.
            IBusinessObject bo = _services.From(uid).SelectAll().Execute();
            if (bo == null)
            {
                return null;
            }

            // The info area service must implement IDateTimeIntervalInfoArea, or this cast throws
            // InvalidCastException; start and end come from it.
            var interval = (IDateTimeIntervalInfoArea)_services.GetInfoAreaService(uid.InfoAreaId);
            IInfoAreaSchema schema = _services.GetInfoAreaService(uid.InfoAreaId).Schema;
            var item = new VisitPlanItem
            {
                Uid = uid,
                ContactUid = uid,
                CompanyUid = LinkedUid(bo, schema, InfoAreaIds.Company),
                PersonUid = LinkedUid(bo, schema, InfoAreaIds.Person),
                StartDate = interval.GetStart(bo),
                EndDate = interval.GetEnd(bo),
                IsPartOfRoute = true,
                Annotations = new List<VisitPlanItemAnnotation>()
            };
            // The location comes from the linked company only; a visit without a company, or whose
            // company has an empty latitude, gets no location and so counts 0 km in Distance.
            if (item.CompanyUid.IsValid)
            {
                IBusinessObject company = _services.From(item.CompanyUid).SelectAll().Execute();
                if (company != null && !string.IsNullOrEmpty(company.Get(CompanyLatitude)))
                {
                    item.Location = new Location(company.GetDouble(CompanyLatitude), company.GetDouble(CompanyLongitude));
                }
            }
            SetJourney(previous, item);
            return item;
        }

        private static RecordUid LinkedUid(IBusinessObject bo, IInfoAreaSchema schema, string infoAreaId)
        {
            ILinkSchema link = schema.GetLinkedInfoArea(infoAreaId);
            // Invalid when the schema has no link to the info area, so callers can test IsValid
            // instead of checking for null.
            return link == null ? RecordUid.Invalid : bo.GetLinkRecordUid(link);
        }

        private static void SetJourney(VisitPlanItem previous, VisitPlanItem item)
        {
            // The first visit of a chain is the origin with distance 0; for a later visit, 75 km
            // from the previous one give a journey time of 1.5 h.
            item.IsOrigin = previous == null;
            item.Distance = previous == null ? 0.0 : Distance(previous.Location, item.Location);
            item.JourneyTime = TimeSpan.FromHours(item.Distance / KilometresPerHour);
        }

        // The great-circle distance in kilometres; 0 when a location is unknown.
        private static double Distance(Location? from, Location? to)
        {
            if (!from.HasValue || !to.HasValue)
            {
                return 0.0;
            }
            const double Radius = 6371.0;
            // Haversine form: degrees are turned into radians before the trigonometry.
            double lat1 = from.Value.Lat * Math.PI / 180, lat2 = to.Value.Lat * Math.PI / 180;
            double dLat = lat2 - lat1, dLng = (to.Value.Lng - from.Value.Lng) * Math.PI / 180;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            // Min keeps sqrt(a) at most 1, so rounding cannot push Asin out of its domain; two
            // points one degree of latitude apart on one meridian give about 2 * 6371 * asin(sin
            // 0.5°) ≈ 111.2 km.
            return 2 * Radius * Math.Asin(Math.Min(1.0, Math.Sqrt(a)));
        }

        private IEnumerable<IBusinessObject> FindSuggestions(int repId, DateTime? startDate, DateTime? endDate)
        {
            IFindCommand find = _services.GetInfoAreaService(InfoAreaIds.VisitSuggestion).Find().Select(VisitSuggestionFieldIds.StartDate);
            // Every suggestion of the rep is fetched, and the period is applied afterwards in
            // memory.
            find.Filter = Filter.Equals(VisitSuggestionFieldIds.RepID, repId.ToString(CultureInfo.InvariantCulture));
            find.LimitTo(-1).Execute();
            // Each hit is read again in full; the bounds compare with their date part only and are
            // inclusive, so a bound with a time still admits its whole day, and a null bound
            // leaves that side open. ToList gives callers a fixed list that they can delete from
            // while iterating.
            return find.Results
                .Select(bo => _services.From(bo.Uid).SelectAll().Execute())
                .Where(bo => bo != null
                    && (!startDate.HasValue || bo.GetDate(VisitSuggestionFieldIds.StartDate) >= startDate.Value.Date)
                    && (!endDate.HasValue || bo.GetDate(VisitSuggestionFieldIds.StartDate) <= endDate.Value.Date))
                .ToList();
        }

        private VisitPlanItem ToSuggestionItem(IBusinessObject suggestion)
        {
            // Start and end each combine a date field with a time field; the item has no
            // ContactUid, and IsPartOfRoute is not set.
            DateTime date = suggestion.GetDate(VisitSuggestionFieldIds.StartDate);
            var item = new VisitPlanItem
            {
                Uid = suggestion.Uid,
                CompanyUid = LinkedUid(suggestion, suggestion.InfoArea.Schema, InfoAreaIds.Company),
                PersonUid = LinkedUid(suggestion, suggestion.InfoArea.Schema, InfoAreaIds.Person),
                StartDate = date + suggestion.GetTime(VisitSuggestionFieldIds.StartTime),
                EndDate = suggestion.GetDate(VisitSuggestionFieldIds.EndDate) + suggestion.GetTime(VisitSuggestionFieldIds.EndTime),
                Generated = true,
                Annotations = new List<VisitPlanItemAnnotation>()
            };
            // The location comes from the coordinates copied onto the suggestion, not from the
            // company.
            if (!string.IsNullOrEmpty(suggestion.Get(VisitSuggestionFieldIds.Latitude)))
            {
                item.Location = new Location(suggestion.GetDouble(VisitSuggestionFieldIds.Latitude), suggestion.GetDouble(VisitSuggestionFieldIds.Longitude));
            }
            return item;
        }

        private sealed class CreateSuggestionsCommand : ICreateSuggestionsCommand
        {
            private readonly VisitPlanningService _service;

            public CreateSuggestionsCommand(VisitPlanningService service)
            {
                _service = service;
            }

            public int RepId { get; set; }
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public StartLocation StartLocation { get; set; }
            public StartLocation OvernightLocation { get; set; }
            public CancellationToken CancellationToken { get; set; }
            public string[] CustomFilterStatements { get; set; }

            public IList<NewResult> Execute()
            {
                // The period must have a positive length, so an equal start and end are refused
                // too.
                if (EndTime <= StartTime)
                {
                    throw new ArgumentException("Failed to create suggestions! The period ends before it starts.");
                }
                IServiceLocator services = _service._services;
                var visited = new HashSet<RecordUid>();
                // Every day the period touches counts, including the days of StartTime and EndTime
                // themselves.
                for (DateTime day = StartTime.Date; day <= EndTime.Date; day = day.AddDays(1))
                {
                    // Plans are read without a contact filter, so any appointment of the rep on
                    // these days marks its company as visited.
                    foreach (VisitPlanItem visit in _service.ReadPlan(RepId, day, null, true).Visits.Where(v => v.CompanyUid.IsValid))
                    {
                        visited.Add(visit.CompanyUid);
                    }
                }

                IFindCommand find = services.GetInfoAreaService(InfoAreaIds.Company).Find().Select(CompanyLatitude);
                // Each custom statement is parsed and its root applied to the company query's
                // root; with none given, all companies qualify.
                foreach (string statement in CustomFilterStatements ?? new string[0])
                {
                    find.Query.Statement.Root.ApplyFilter(QueryStatementParser.Parse(statement).Root);
                }
                find.LimitTo(-1).Execute();

                IInfoAreaService suggestions = services.GetInfoAreaService(InfoAreaIds.VisitSuggestion);
                var results = new List<NewResult>();
                DateTime start = StartTime;
                // Companies are taken in the order the find returns them, and start advances by
                // one hour per suggestion made.
                foreach (IBusinessObject company in find.Results.Where(bo => !visited.Contains(bo.Uid)))
                {
                    // Cancellation is checked per company, so the suggestions already made stay
                    // stored.
                    CancellationToken.ThrowIfCancellationRequested();
                    // Stops when the next hour would end after EndTime; for 09:00 to 11:30 this
                    // gives suggestions at 09:00 and 10:00, while 11:00 would end at 12:00 and is
                    // not made.
                    if (start.AddHours(1) > EndTime)
                    {
                        break;
                    }
                    // Read in full because the find selected only the latitude, and the longitude
                    // is needed as well.
                    IBusinessObject full = services.From(company.Uid).SelectAll().Execute();
                    var bo = new BusinessObject(suggestions);
                    bo.Set(VisitSuggestionFieldIds.RepID, RepId.ToString(CultureInfo.InvariantCulture));
                    bo.Set(VisitSuggestionFieldIds.StartDate, start.Date);
                    bo.Set(VisitSuggestionFieldIds.StartTime, start.TimeOfDay);
                    // End date and end time are derived separately, so a suggestion starting at
                    // 23:30 ends at 00:30 on the next day.
                    bo.Set(VisitSuggestionFieldIds.EndDate, start.AddHours(1).Date);
                    bo.Set(VisitSuggestionFieldIds.EndTime, start.AddHours(1).TimeOfDay);
                    bo.Set(VisitSuggestionFieldIds.Generated, "Y");
                    if (full != null && !string.IsNullOrEmpty(full.Get(CompanyLatitude)))
                    {
                        // The coordinates are copied as stored text, so the suggestion carries its
                        // location without the company being read again.
                        bo.Set(VisitSuggestionFieldIds.Latitude, full.Get(CompanyLatitude));
                        bo.Set(VisitSuggestionFieldIds.Longitude, full.Get(CompanyLongitude));
                    }
                    var command = suggestions.CreateCommand<INewCommand>();
                    command.BusinessObject = bo;
                    // Linked to the company so that ToSuggestionItem can recover its CompanyUid
                    // through the schema link.
                    command.Links = new List<IBusinessObjectLink> { company.Uid.AsLink() };
                    results.Add(command.Execute());
                    start = start.AddHours(1);
                }
                return results;
            }
        }

        private sealed class DeleteSuggestionsCommand : IDeleteSuggestionsCommand
        {
            private readonly VisitPlanningService _service;

            public DeleteSuggestionsCommand(VisitPlanningService service)
            {
                _service = service;
            }

            public int RepId { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }

            public DeleteSuggestionsResult Execute()
            {
                var result = new DeleteSuggestionsResult();
                // FindSuggestions returns a list, so deleting inside this loop does not disturb
                // its enumeration.
                foreach (IBusinessObject suggestion in _service.FindSuggestions(RepId, StartDate, EndDate))
                {
                    suggestion.Delete();
                    // Each deleted uid maps to an empty delete result.
                    result.CrudDeleteResults[suggestion.Uid] = new CrudDeleteResult();
                }
                return result;
            }
        }

        private sealed class CreateContactFromSuggestionsCommand : ICreateContactFromSuggestionsCommand
        {
            private readonly VisitPlanningService _service;

            public CreateContactFromSuggestionsCommand(VisitPlanningService service)
            {
                _service = service;
            }

            public int RepId { get; set; }
            public DateTime StartDate { get; set; }
            public DateTime EndDate { get; set; }

            public IList<NewResult> Execute()
            {
                var results = new List<NewResult>();
                foreach (IBusinessObject suggestion in _service.FindSuggestions(RepId, StartDate, EndDate))
                {
                    VisitPlanItem item = _service.ToSuggestionItem(suggestion);
                    // AddToRoute needs at least one valid link, so a suggestion with neither a
                    // person nor a company link throws here, and the suggestions converted before
                    // it stay converted.
                    VisitPlanItem contact = _service.AddToRoute(new AddToRouteOptions
                    {
                        RepId = RepId,
                        StartDate = item.StartDate,
                        EndDate = item.EndDate,
                        Links = new[] { item.PersonUid, item.CompanyUid }.Where(uid => uid.IsValid).Select(uid => new LinkRecordUid(uid.InfoAreaId, uid.RecordId, -1)).ToArray()
                    });
                    // The suggestion is deleted only after its appointment exists, so a failure
                    // above keeps the suggestion.
                    suggestion.Delete();
                    // The appointment is read again in full so that the result carries its stored
                    // fields.
                    results.Add(new NewResult { BusinessObject = _service._services.From(contact.Uid).SelectAll().Execute() });
                }
                return results;
            }
        }

        private sealed class ReadVisitPlanCommand : IReadVisitPlanCommand
        {
            private readonly VisitPlanningService _service;

            public ReadVisitPlanCommand(VisitPlanningService service)
            {
                _service = service;
                // Contacts are included unless the caller turns them off.
                IncludeContacts = true;
            }

            public int RepId { get; set; }
            public DateTime Date { get; set; }
            public string ContactFilterName { get; set; }
            public bool IncludeContacts { get; set; }
            public bool IncludeSuggestions { get; set; }
            public bool IncludeRepLocation { get; set; }
            public bool UpdateAnnotations { get; set; }
            public RecordUid SuggestionUid { get; set; }
            public string[] CustomFilterStatements { get; set; }

            public VisitPlan Execute()
            {
                VisitPlan plan = _service.ReadPlan(RepId, Date, ContactFilterName, IncludeContacts);
                if (IncludeSuggestions)
                {
                    // Suggestions of the same day are appended after the appointments, without
                    // journey data and without re-sorting.
                    foreach (IBusinessObject suggestion in _service.FindSuggestions(RepId, Date, Date))
                    {
                        plan.Visits.Add(_service.ToSuggestionItem(suggestion));
                    }
                }
                return plan;
            }
        }

        private sealed class OptimizePlanCommand : IOptimizePlanCommand
        {
            private readonly VisitPlanningService _service;

            public OptimizePlanCommand(VisitPlanningService service)
            {
                _service = service;
            }

            public int RepId { get; set; }
            public DateTime Date { get; set; }
            public CancellationToken CancellationToken { get; set; }
            public double ImpactOfWaitingTime { get; set; }
            public double ImpactOfTravelDistance { get; set; }
            public double ImpactOfTravelTime { get; set; }
            public double ImpactOfAnnotations { get; set; }

            public OptimizedVisitPlan Execute()
            {
                DateTime started = DateTime.Now;
                // The plan comes back sorted by start, so the earliest visit of the day anchors
                // the route.
                VisitPlan plan = _service.ReadPlan(RepId, Date, null, true);
                var remaining = new List<VisitPlanItem>(plan.Visits);
                var ordered = new List<VisitPlanItem>();
                int tours = 0;
                while (remaining.Count > 0)
                {
                    CancellationToken.ThrowIfCancellationRequested();
                    VisitPlanItem last = ordered.LastOrDefault();
                    // Greedy nearest neighbour: after the first visit, the remaining visit closest
                    // to the last one chosen comes next; OrderBy is stable, so ties keep start
                    // order, and visits without a location measure 0 km and are picked first.
                    VisitPlanItem next = last == null
                        ? remaining[0]
                        : remaining.OrderBy(item => Distance(last.Location, item.Location)).First();
                    // Counts the candidates looked at; for n visits this sums n + (n-1) + ... + 1,
                    // so 4 visits give 10.
                    tours += remaining.Count;
                    remaining.Remove(next);
                    ordered.Add(next);
                }

                // Compares item references, so this is true only when the order changed.
                bool modified = !ordered.SequenceEqual(plan.Visits);
                DateTime start = ordered.Count > 0 ? ordered[0].StartDate : plan.Date;
                VisitPlanItem previous = null;
                foreach (VisitPlanItem item in ordered)
                {
                    // Journey data is recomputed for the new order before the start is derived
                    // from it.
                    SetJourney(previous, item);
                    TimeSpan duration = item.EndDate - item.StartDate;
                    // Each later visit starts when the previous one ends plus the journey, and
                    // keeps its own duration; a visit ending at 10:00 followed by a 25 km trip
                    // puts the next start at 10:30.
                    DateTime newStart = previous == null ? start : previous.EndDate + item.JourneyTime;
                    // IsModified marks only the items whose start moved.
                    item.IsModified = item.StartDate != newStart;
                    item.StartDate = newStart;
                    item.EndDate = newStart + duration;
                    previous = item;
                }

                plan.Visits = ordered;
                DateTime ended = DateTime.Now;
                // Modified combines the change of order with any moved start, and the message
                // totals the recomputed distances with at most one decimal; the same tour count
                // fills all three counters.
                return new OptimizedVisitPlan(plan)
                {
                    Success = true,
                    Modified = modified || ordered.Any(item => item.IsModified),
                    Message = string.Format(CultureInfo.InvariantCulture, "{0} visits, {1:0.#} km", ordered.Count, ordered.Sum(item => item.Distance)),
                    Statistics = new PlanOptimizationStatistics
                    {
                        Start = started,
                        End = ended,
                        Duration = ended - started,
                        ToursTotal = tours,
                        CostCalculationsTotal = tours,
                        CostCalculationsExecuted = tours
                    }
                };
            }
        }
    }
}
