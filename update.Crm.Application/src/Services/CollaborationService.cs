using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Extensions;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Services
{
    /// <summary>
    /// Holidays, appointment series, collisions and the to-dos of appointments:
    /// a holiday is a record of the calendar info area CD (field Date, its name in field Holiday; the calendar's number
    /// in StatNo, all calendars while <see cref="CalendarId"/> is 0); an appointment (MA) of a series is flagged
    /// IsSerialContact, the series' master also IsMasterContact, and the others name the master in
    /// ContactStatNo/ContactSeqNo; a collision is an appointment of the same rep (or with the rep among its
    /// participants) that overlaps; an appointment's to-dos (TD) are linked to it, one a rep (field 0), with the rep's
    /// participation state (PartStatus) and the to-do's state (TodoStatus). Init must run before any other member is used.
    /// </summary>
    [Export(typeof(ICollaborationService), Scope = "update/Session/CrmBase")]
    internal sealed class CollaborationService : ICollaborationService
    {
        private const string CalendarInfoAreaId = "CD";
        private const int DefaultMaxCollisions = 100;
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

        public int CalendarId { get; set; }

        #region Holidays

        public bool IsHoliday(DateTime dt)
        {
            return !string.IsNullOrEmpty(GetHolidayName(dt));
        }

        /// <summary>
        /// The name of the holiday on the day; null when the day is none.
        /// </summary>
        public string GetHolidayName(DateTime dt)
        {
            IFilterNode filter = Filter.Equals(CalendarFieldIds.Date, Filter.Value(dt.Date));
            if (CalendarId > 0)
            {
                filter = Filter.And(filter, Filter.Equals(CalendarFieldIds.StatNo, CalendarId));
            }
            return _services.GetInfoAreaService(CalendarInfoAreaId).Find(filter, CalendarFieldIds.Holiday)
                .Select(bo => bo.Get(CalendarFieldIds.Holiday))
                .FirstOrDefault(name => !string.IsNullOrEmpty(name));
        }

        #endregion

        #region Recurrence

        /// <summary>
        /// The date and time fields of appointments, and every field of their recurrence (WH).
        /// </summary>
        public bool IsRecurringField(string infoAreaId, int fieldId)
        {
            switch (infoAreaId)
            {
                case InfoAreaIds.Contact:
                    return new[] { ContactFieldIds.Date, ContactFieldIds.Time, ContactFieldIds.EndDate, ContactFieldIds.EndTime, ContactFieldIds.Duration }.Contains(fieldId);
                case InfoAreaIds.Recurrence:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The master appointment of the appointment's series; invalid when the appointment is in none.
        /// </summary>
        public RecordUid ReadRecurrenceMaster(RecordUid uid)
        {
            IBusinessObject contact = ReadContact(uid);
            if (contact == null || !contact.GetBoolean(ContactFieldIds.IsSerialContact))
            {
                return RecordUid.Invalid;
            }
            if (contact.GetBoolean(ContactFieldIds.IsMasterContact))
            {
                return uid;
            }
            int statNo = contact.GetInt32(ContactFieldIds.ContactStatNo, 0), seqNo = contact.GetInt32(ContactFieldIds.ContactSeqNo, 0);
            return seqNo > 0 ? RecordUid.From(InfoAreaIds.Contact, RecordId.FromStatNoSeqNo(statNo, seqNo)) : RecordUid.Invalid;
        }

        public RecurrenceInfo GetRecurrenceInfo(RecordUid uid)
        {
            IBusinessObject contact = ReadContact(uid);
            return new RecurrenceInfo
            {
                IsSerialContact = contact != null && contact.GetBoolean(ContactFieldIds.IsSerialContact),
                IsMasterContact = contact != null && contact.GetBoolean(ContactFieldIds.IsMasterContact)
            };
        }

        /// <summary>
        /// The appointment's series fields; null for a record that is no appointment (only appointments recur).
        /// </summary>
        private IBusinessObject ReadContact(RecordUid uid)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to read the recurrence! A valid record uid must be specified.", "uid");
            }
            if (uid.InfoAreaId != InfoAreaIds.Contact)
            {
                return null;
            }
            IBusinessObject contact = _services.GetInfoAreaService(uid.InfoAreaId).Read(uid.RecordId,
                ContactFieldIds.IsSerialContact, ContactFieldIds.IsMasterContact, ContactFieldIds.ContactStatNo, ContactFieldIds.ContactSeqNo);
            if (contact == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to read the recurrence! The record {0} does not exist.", uid), "uid");
            }
            return contact;
        }

        #endregion

        /// <summary>
        /// A new (unsaved) record of the record's info area that holds the values of the fields to copy (names or ids).
        /// </summary>
        public IBusinessObject CreateReply(RecordUid uid, string[] copyFields = null)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to create the reply! A valid record uid must be specified.", "uid");
            }
            IInfoAreaService infoArea = _services.GetInfoAreaService(uid.InfoAreaId);
            int[] fieldIds = (copyFields ?? new string[0]).Select(field => infoArea.ToFieldId(field)).ToArray();
            IBusinessObject source = infoArea.Read(uid.RecordId, fieldIds);
            if (source == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to create the reply! The record {0} does not exist.", uid), "uid");
            }
            var reply = new BusinessObject(_services, uid.InfoAreaId);
            foreach (int fieldId in fieldIds)
            {
                reply.Set(fieldId, source.Get(fieldId));
            }
            return reply;
        }

        #region Collisions

        public ContactCollisions CheckCollision(CheckCollisionOptions options)
        {
            return CheckCollision(RecordUid.Invalid, options);
        }

        /// <summary>
        /// The appointments of the rep that overlap the range: the options' rep (else the appointment's, else the
        /// user's), the options' range (else the appointment's); the appointment itself is no collision.
        /// </summary>
        public ContactCollisions CheckCollision(RecordUid uid, CheckCollisionOptions options)
        {
            options = options ?? new CheckCollisionOptions();
            IInfoAreaService contacts = _services.GetInfoAreaService(InfoAreaIds.Contact);
            var fields = ((IDateTimeIntervalInfoArea)contacts).FieldIds;
            DateTime? from = options.From, to = options.To;
            int? repId = options.RepId;
            if (uid.IsValid)
            {
                IBusinessObject contact = contacts.Read(uid.RecordId, fields.Items().Concat(new[] { ContactFieldIds.RepID }));
                if (contact == null)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to check collisions! The record {0} does not exist.", uid), "uid");
                }
                from = from ?? contact.GetStartDateTime(fields);
                to = to ?? contact.GetEndDateTime(fields);
                repId = repId ?? contact.GetInt32(ContactFieldIds.RepID, 0);
            }
            if (!from.HasValue || !to.HasValue)
            {
                throw new ArgumentException("Failed to check collisions! An appointment or a range (from, to) must be specified.", "options");
            }
            if (to.Value < from.Value)
            {
                throw new ArgumentException("Failed to check collisions! The range ends before it starts.", "options");
            }
            if (options.DaysToLookIntoPast.HasValue && from.Value < DateTime.Today.AddDays(-options.DaysToLookIntoPast.Value))
            {
                from = DateTime.Today.AddDays(-options.DaysToLookIntoPast.Value);
            }
            string rep = (repId ?? _services.Get<ICrmBaseSession>().User.RepId).ToString(CultureInfo.InvariantCulture);
            IFilterNode filter = Filter.And(
                new DateTimeInterval { Start = from.Value, End = to.Value }.BuildTimeFilter(fields, TimeSpan.Zero, true),
                Filter.Or(Filter.Equals(ContactFieldIds.RepID, rep), Filter.Equals(ContactFieldIds.ParticipantID, "*" + rep + "*")));
            IFindCommand find = contacts.Find().Where(filter).Select(ContactFieldIds.Contact);
            find.CatalogValueEncoding = CatalogValueEncoding.NumericValue;
            find.Execute();
            IEnumerable<IBusinessObject> collisions = find.Results.Where(bo => bo.Uid != uid);
            if (options.ContactType.HasValue)
            {
                collisions = collisions.Where(bo => bo.GetInt32(ContactFieldIds.Contact, 0) == options.ContactType.Value);
            }
            if (options.ExcludedContactTypes != null)
            {
                collisions = collisions.Where(bo => !options.ExcludedContactTypes.Contains(bo.GetInt32(ContactFieldIds.Contact, 0)));
            }
            return new ContactCollisions
            {
                Uid = uid,
                CollisionUids = collisions.Take(options.MaxResults ?? DefaultMaxCollisions).Select(bo => bo.Uid).ToList()
            };
        }

        #endregion

        #region To-dos

        /// <summary>
        /// The record's to-dos that are neither done nor canceled, of the rep (of every rep for -1).
        /// </summary>
        public IList<IBusinessObject> GetOpenTodos(RecordUid uid, int repId = -1)
        {
            return Todos(uid)
                .Where(todo => repId < 0 || todo.GetInt32(TodoFieldIds.RepGrpID, 0) == repId)
                .Where(todo => !new[] { TodoState.Done, TodoState.Canceled }.Contains((TodoState)todo.GetInt32(TodoFieldIds.TodoStatus, 0)))
                .ToList();
        }

        /// <summary>
        /// The states of the rep's to-do of the record (-1: the user's rep); null when the rep has none.
        /// </summary>
        public TodoStates GetTodoStates(RecordUid uid, int repId = -1)
        {
            IBusinessObject todo = TodoOf(uid, repId);
            return todo == null ? null : States(uid, todo);
        }

        /// <summary>
        /// Sets the states given of the rep's to-do of the record (-1: the user's rep).
        /// </summary>
        public TodoStates SetTodoStates(RecordUid uid, ParticipationState? participationState = null, TodoState? todoState = null, int repId = -1)
        {
            IBusinessObject todo = TodoOf(uid, repId);
            if (todo == null)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to set the to-do states! The record {0} has no to-do of rep {1}.", uid, RepOrUser(repId)));
            }
            if (participationState.HasValue)
            {
                todo.Set(TodoFieldIds.PartStatus, (int)participationState.Value);
            }
            if (todoState.HasValue)
            {
                todo.Set(TodoFieldIds.TodoStatus, (int)todoState.Value);
            }
            todo.Update();
            return States(uid, todo);
        }

        private IEnumerable<IBusinessObject> Todos(RecordUid uid)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to read the to-dos! A valid record uid must be specified.", "uid");
            }
            IFindCommand find = _services.GetInfoAreaService(InfoAreaIds.Todo).Find().LinkedTo(uid.AsLink())
                .Select(TodoFieldIds.RepGrpID, TodoFieldIds.PartStatus, TodoFieldIds.TodoStatus);
            find.CatalogValueEncoding = CatalogValueEncoding.NumericValue;
            return find.Execute();
        }

        private IBusinessObject TodoOf(RecordUid uid, int repId)
        {
            int rep = RepOrUser(repId);
            return Todos(uid).FirstOrDefault(todo => todo.GetInt32(TodoFieldIds.RepGrpID, 0) == rep);
        }

        private int RepOrUser(int repId)
        {
            return repId < 0 ? _services.Get<ICrmBaseSession>().User.RepId : repId;
        }

        private static TodoStates States(RecordUid uid, IBusinessObject todo)
        {
            return new TodoStates
            {
                Uid = uid,
                TodoUid = todo.Uid,
                ParticipationState = (ParticipationState)todo.GetInt32(TodoFieldIds.PartStatus, (int)ParticipationState.Open),
                TodoState = (TodoState)todo.GetInt32(TodoFieldIds.TodoStatus, (int)TodoState.Open)
            };
        }

        #endregion
    }
}
