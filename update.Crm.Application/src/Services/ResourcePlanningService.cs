/*
 * Serves resource planning data by delegating to the calendar service and to info area finds.
 * ReadItems turns the options into calendar options whose providers are business object providers
 * for the chosen info areas, then maps each calendar item to a utilization item. If sort fields
 * are requested, each item's own record is read to fill its sort values. ReadRepsGroupByValues
 * runs one find per rep id and collects the non-empty values of the group-by fields. All members
 * use the locator stored by Init.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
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
    /// The resource planning: the utilization of reps is the calendar's items (<see cref="ICalendarService"/>) of the
    /// options' info areas (appointments MA when none are named) in the options' range or days, of the options' reps;
    /// a rep's groups are the values of the group-by fields of the rep's record (the group-by info area, field 0 the
    /// rep id). Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IResourcePlanningService), Scope = "update/Session/CrmBase")]
    internal sealed class ResourcePlanningService : IResourcePlanningService, IInitAndDisposableService
    {
        /// <summary>
        /// Stays null until Init and again after Dispose; every read method dereferences it.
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

        public ResourceUtilization ReadItems(ReadSourceUtilizationOptions options)
        {
            if (options == null)
            {
                throw new ArgumentNullException("options");
            }

            // A valid Uid narrows the read to its own info area; otherwise the options' info areas
            // are used when at least one is named, and InfoAreaIds.Contact when none is.
            string[] infoAreaIds = options.Uid.IsValid
                ? new[] { options.Uid.InfoAreaId }
                : options.InfoAreaIds != null && options.InfoAreaIds.Length > 0 ? options.InfoAreaIds : new[] { InfoAreaIds.Contact };
            var calendarOptions = new CalendarOptions
            {
                Days = options.Days,
                Range = options.Range,
                Reps = options.RepIds == null ? null : options.RepIds.Select(id => id.ToString(CultureInfo.InvariantCulture)).ToList(),
                Providers = infoAreaIds.Select(id => new CalendarProviderOptions { Id = CalendarProviderConstants.BusinessObjectProviderPrefix + id }).ToList(),
                FilterSet = options.FilterSet,
                FixedFilterNames = options.FixedFilterNames,
                ItemLimit = options.ItemLimit ?? 0
            };

            IEnumerable<CalendarItem> items = _services.Get<ICalendarService>().ReadCalendarItems(calendarOptions);
            // The calendar reads every item of that info area in the range, and only the item with
            // the requested Uid is kept. This filter is lazy and runs when ToList materializes the
            // items below.
            if (options.Uid.IsValid)
            {
                items = items.Where(item => item.Uid.Equals(options.Uid));
            }

            return new ResourceUtilization { Items = items.Select(item => ToUtilizationItem(item, options)).ToList() };
        }

        [Obsolete("Should not be used since eventual filters are not applied for the item. Use method 'ReadItems' instead and provide the single uid you want to read in the options object.")]
        public ResourceUtilizationItem ReadItem(RecordUid uid, ReadUtilizationItemOptions options)
        {
            if (!uid.IsValid)
            {
                throw new ArgumentException("Failed to read utilization item! No record was specified.", "uid");
            }

            // The provider id is built the same way as in ReadItems, by prefixing the uid's info
            // area id, and the record id is passed as text.
            CalendarItem item = _services.Get<ICalendarService>().ReadCalendarItem(
                CalendarProviderConstants.BusinessObjectProviderPrefix + uid.InfoAreaId, uid.RecordId.ToString(), null);
            // A missing item yields null instead of throwing, and null options are replaced by a
            // default options object before mapping.
            return item == null ? null : ToUtilizationItem(item, options ?? new ReadUtilizationItemOptions());
        }

        public RepsWithGroups ReadRepsGroupByValues(ReadRepsGroupByOptions options)
        {
            // A null options object, rep list or group-by all raise the same ArgumentNullException
            // naming options.
            if (options == null || options.RepIds == null || options.GroupBy == null)
            {
                throw new ArgumentNullException("options");
            }

            GroupByField groupBy = options.GroupBy;
            // Null field ids act as no fields, so every rep then gets an empty group list.
            int[] fieldIds = groupBy.FieldIds ?? new int[0];
            var reps = new List<RepWithGroups>();
            foreach (int repId in options.RepIds)
            {
                // One find is run per rep id, in the group-by info area or InfoAreaIds.RepUser
                // when none is named, selecting only the group-by fields.
                IFindCommand find = _services.GetInfoAreaService(groupBy.InfoAreaId ?? InfoAreaIds.RepUser).Find().Select(fieldIds);
                // Field 0 is matched against the rep id as an invariant culture string, and
                // LimitTo(1) keeps at most the first match.
                find.Filter = Filter.Equals(0, repId.ToString(CultureInfo.InvariantCulture));
                find.LimitTo(1).Execute();
                IBusinessObject rep = find.Results.FirstOrDefault();
                reps.Add(new RepWithGroups
                {
                    RepId = repId.ToString(CultureInfo.InvariantCulture),
                    Groups = rep == null
                        ? new List<string>()
                        : fieldIds.Select(fieldId => rep.Get(fieldId)).Where(value => !string.IsNullOrEmpty(value)).ToList()
                });
            }

            return new RepsWithGroups { Reps = reps };
        }

        // The calendar item with its sort values (the values of the sort fields of its own record).
        private ResourceUtilizationItem ToUtilizationItem(CalendarItem item, ReadUtilizationItemOptions options)
        {
            var result = new ResourceUtilizationItem
            {
                RepId = item.RepId,
                Participants = item.Participants,
                ProviderId = item.ProviderId,
                Id = item.Id,
                Uid = item.Uid,
                Caption = item.Caption,
                AdditionalCaptions = item.AdditionalCaptions,
                Start = item.Start,
                End = item.End,
                Type = item.Type,
                Status = item.Status,
                PredecessorId = item.PredecessorId,
                IsRecurring = item.IsRecurring,
                IsPrivate = item.IsPrivate,
                Purpose = item.Purpose
            };

            // Without sort fields no record is read and SortValues is left unset.
            if (options.SortFields != null && options.SortFields.Length > 0)
            {
                // Reads the item's whole record once per item, so sorting costs one record read
                // per returned item.
                IBusinessObject bo = _services.From(item.Uid).SelectAll().Execute();
                // Sort values line up with SortFields by position. A field of another info area,
                // or a record that could not be read, gives an empty string in its slot instead of
                // shortening the array.
                result.SortValues = options.SortFields
                    .Select(field => bo == null || field.InfoAreaId != item.Uid.InfoAreaId ? string.Empty : bo.Get(field.FieldId))
                    .ToArray();
            }

            return result;
        }
    }
}
