/*
 * Reads the CT records linked to the given record, keeps only those whose type field equals the
 * requested ContactTimesType, and maps each to a ContactTime item. Time and date fields that hold
 * their default value are turned into null.
 */
using System;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Services.Commands;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Extensions;
using update.Crm.Links;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using ContactTimesRecord = update.Crm.BusinessObjects.ContactTimes;

namespace update.Web.Channels
{
    /// <summary>
    /// Reads the contact times (CT) linked to a record: those of the asked type, one item a weekday, with the
    /// holidays (vacation start and end) when they are asked for.
    /// </summary>
    public class ReadContactTimesCommand : IReadContactTimesCommand
    {
        private readonly IServiceLocator _services;

        public ReadContactTimesCommand(IServiceLocator services)
        {
            _services = services;
        }

        public ReadContactTimesOptions Options { get; set; }

        public ContactTimes Execute()
        {
            var uid = Options.Uid;
            // The record link is built from the uid's info area and record id. Only the listed
            // fields are requested.
            var records = _services.GetInfoAreaService("CT").Find(LinkTools.CreateLink(uid.InfoAreaId, uid.RecordId),
                    ContactTimesFieldIds.Type, ContactTimesFieldIds.Weekday, ContactTimesFieldIds.MorningFrom, ContactTimesFieldIds.MorningTo,
                    ContactTimesFieldIds.AfternoonFrom, ContactTimesFieldIds.AfternoonTo, ContactTimesFieldIds.VacationStart, ContactTimesFieldIds.VacationEnd)
                .Select(bo => new ContactTimesRecord(bo))
                .Where(ct => ct.GetInt32(ContactTimesFieldIds.Type, 0) == (int)Options.ContactTimesType);
            return new ContactTimes
            {
                ForUid = uid,
                Items = records.Select(ct => new ContactTime
                {
                    Uid = ct.Uid,
                    Day = ct.GetInt32(ContactTimesFieldIds.Weekday, 0),
                    MorningFrom = ToTime(ct.MorningFrom),
                    MorningTo = ToTime(ct.MorningTo),
                    AfternoonFrom = ToTime(ct.AfternoonFrom),
                    AfternoonTo = ToTime(ct.AfternoonTo),
                    HolidayFrom = Options.IncludeHolidays ? ToDate(ct.VacationStart) : null,
                    HolidayTo = Options.IncludeHolidays ? ToDate(ct.VacationEnd) : null,
                }).ToList()
            };
        }

        /// <summary>
        /// A zero time counts as "not set", so a time of exactly 00:00 is returned as null as well.
        /// </summary>
        private static TimeSpan? ToTime(TimeSpan time) => time == TimeSpan.Zero ? (TimeSpan?)null : time;

        /// <summary>
        /// DateTime.MinValue counts as "not set" and becomes null.
        /// </summary>
        private static DateTime? ToDate(DateTime date) => date == DateTime.MinValue ? (DateTime?)null : date;
    }
}
