/*
 * Turns a Timeline configuration unit into a date-ordered list of items for one record's linked
 * records. Execute checks the options and resolves the unit, then runs Read for each info area
 * through SelectMany, and sorts, pages and bounds the merged list. Read either reads the single
 * record named by Uid or builds a find query from the area's filters, the link and the date range.
 * It then captions each record and picks its criterion through Meets, which uses Compare to order
 * values as numbers or as text. Read also reads Uid and Options, so both must be set before
 * Execute and left unchanged while it runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using update.Configuration.Contracts;
using update.Configuration.Extensions;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Data;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Views;
using update.Crm.Extensions;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Filter = update.Crm.Filters.Filter;

namespace update.Crm.Views
{
    /// <summary>
    /// Builds a timeline view: for each info area of the Timeline unit (given, or named by the options) its records that
    /// are linked to the options' record and pass the area's filter, with their date field in the options' range, as
    /// items ordered by date: the record's table caption, and the image and style of the first of the area's criteria
    /// that its field value meets. With a uid, only that record's item.
    /// </summary>
    internal sealed class BuildTimelineViewCommand : IBuildTimelineViewCommand
    {
        private readonly IServiceLocator _services;

        public BuildTimelineViewCommand(IServiceLocator services)
        {
            _services = services;
        }

        public BuildTimelineViewOptions Options { get; set; }

        public TimelineView Results { get; private set; }

        public RecordUid Uid { get; set; }

        public Timeline Timeline { get; set; }

        void ICommand.Execute()
        {
            Execute();
        }

        public TimelineView Execute()
        {
            // Options is read once. A null value fails before any service is used.
            BuildTimelineViewOptions options = Options;
            if (options == null)
            {
                throw new InvalidOperationException("Failed to build timeline view! Missing options.");
            }
            Timeline timeline = Timeline;
            // An explicitly assigned Timeline wins over TimelineName, and the configuration
            // session is asked only when none was assigned.
            if (timeline == null && !string.IsNullOrEmpty(options.TimelineName))
            {
                timeline = _services.Get<IConfigurationSession>().GetUnit<Timeline>(options.TimelineName);
            }
            if (timeline == null)
            {
                // Reached both when no name was given and when the name resolves to no unit.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to build timeline view! The timeline '{0}' does not exist.", options.TimelineName));
            }
            // A range whose End equals its Start passes. Only a reversed range is rejected.
            if (options.Range != null && options.Range.End < options.Range.Start)
            {
                throw new ArgumentException("Failed to build timeline view! The range ends before it starts.");
            }

            // With a valid Uid, only areas of that record's info area are read, so each such area
            // yields at most one item. Sorting runs after all areas are merged, so items of
            // different areas interleave by date.
            List<TimelineViewItem> items = (timeline.InfoAreas ?? new TimelineInfoArea[0])
                .Where(area => !Uid.IsValid || area.InfoAreaId == Uid.InfoAreaId)
                .SelectMany(Read)
                .OrderBy(item => item.Date)
                .ToList();
            // Paging runs in memory after the full sort. A negative SkipRows counts as 0, and a
            // negative MaxRows means no limit.
            IEnumerable<TimelineViewItem> page = items.Skip(Math.Max(options.SkipRows, 0));
            if (options.MaxRows >= 0)
            {
                page = page.Take(options.MaxRows);
            }

            // MoreRowsExist example: 25 items with SkipRows 10 and MaxRows 10 gives 25 > 20, which
            // is true. With a negative MaxRows it is always false.
            Results = new TimelineView
            {
                Items = page.ToList(),
                MoreRowsExist = options.MaxRows >= 0 && items.Count > Math.Max(options.SkipRows, 0) + options.MaxRows,
                Timeline = options.IncludeConfiguration ? timeline : null
            };
            if (options.IncludeBounds && items.Count > 0)
            {
                // Bounds come from the whole sorted list, not from the page: the first and last
                // item dates.
                Results.Bounds = new DateTimeInterval { Start = items[0].Date, End = items[items.Count - 1].Date };
            }
            return Results;
        }

        private IEnumerable<TimelineViewItem> Read(TimelineInfoArea area)
        {
            IInfoAreaService infoArea = _services.GetInfoAreaService(area.InfoAreaId);
            TimelineCriteria[] criteria = area.Criteria ?? new TimelineCriteria[0];
            // The date field comes first, negative ids are dropped and duplicates are read once.
            // For example, date field 5 with criteria on 7 and 5 gives {5, 7}.
            int[] fieldIds = new[] { area.DateFieldId }.Concat(criteria.Select(c => c.FieldId)).Where(id => id >= 0).Distinct().ToArray();
            IEnumerable<IBusinessObject> records;
            if (Uid.IsValid)
            {
                // A record that is not found yields no item rather than an error.
                IBusinessObject record = infoArea.Read(Uid.RecordId, fieldIds);
                records = record == null ? new IBusinessObject[0] : new[] { record };
            }
            else
            {
                IFindCommand find = infoArea.Find().Select(fieldIds).LimitTo(-1);
                // Catalog values are requested with numeric encoding, and the criteria values are
                // compared against these.
                find.CatalogValueEncoding = CatalogValueEncoding.NumericValue;
                IQueryNode root = find.Query.Statement.Root;
                if (!string.IsNullOrEmpty(area.FilterName))
                {
                    // The named filter is applied to the query root first, then the area's inline
                    // Filter.
                    root.ApplyFilter(_services, area.FilterName);
                }
                root.ApplyFilter(_services, area.Filter);
                if (Options.Link != null && Options.Link.IsValid)
                {
                    find.LinkedTo(Options.Link.AsLink());
                }
                if (Options.Range != null)
                {
                    // The range is half-open. Records from the start of Range.Start's day (.Date
                    // drops the time) up to, but not including, Range.End pass. It is joined with
                    // And to any filter already on the find.
                    find.Filter = Filter.Combine(BooleanOperator.And, find.Filter, Filter.And(
                        Filter.GreaterEqual(area.DateFieldId, Filter.Value(Options.Range.Start.Date)),
                        Filter.Less(area.DateFieldId, Filter.Value(Options.Range.End))));
                }
                records = find.Execute();
            }

            var captions = _services.Get<ITableCaptionService>();
            var builder = captions.CreateBuilder();
            // One caption builder serves all records of the area, set to the area's table caption
            // unit.
            builder.TableCaption = captions.GetConfigurationUnitOrDefault(area.InfoAreaId);
            foreach (IBusinessObject bo in records)
            {
                var item = new TimelineViewItem { Uid = bo.Uid, Date = bo.GetDate(area.DateFieldId), Caption = builder.Build(bo.Uid).Text };
                // Criteria are tried in order and the first match wins. With no match, the item
                // keeps no criteria value, image or style.
                TimelineCriteria match = criteria.FirstOrDefault(c => Meets(bo.Get(c.FieldId), c));
                if (match != null)
                {
                    item.CriteriaValue = bo.Get(match.FieldId);
                    item.Image = match.Image;
                    item.Style = match.Style;
                }
                yield return item;
            }
        }

        /// <summary>
        /// Whether the value meets the criterion: its operator (equal when none; with a to-value, equal means from
        /// the from-value to the to-value) against the from-value, compared as numbers when both are numbers.
        /// </summary>
        private static bool Meets(string value, TimelineCriteria criteria)
        {
            // An empty operator means equal. Any other text is parsed by
            // Filter.ParseComparisonOperator, and operators with no case below fall into the equal
            // or range branch.
            ComparisonOperator op = string.IsNullOrEmpty(criteria.Operator) ? ComparisonOperator.Equal : Filter.ParseComparisonOperator(criteria.Operator);
            int compared = Compare(value, criteria.ValueFrom);
            switch (op)
            {
                case ComparisonOperator.NotEqual:
                    return compared != 0;
                case ComparisonOperator.Greater:
                    return compared > 0;
                case ComparisonOperator.GreaterEqual:
                    return compared >= 0;
                case ComparisonOperator.Less:
                    return compared < 0;
                case ComparisonOperator.LessEqual:
                    return compared <= 0;
                case ComparisonOperator.Like:
                    // The from-value is escaped, then * becomes .* and ? becomes ., anchored at
                    // both ends and matched case-insensitively. For example, 'A*' matches 'abc'
                    // but not 'cab'.
                    return Regex.IsMatch(value ?? string.Empty, "^" + Regex.Escape(criteria.ValueFrom ?? string.Empty).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                default:
                    // Range example: with from 10 and to 20, the value 15 gives compared 1 and
                    // Compare(15, 20) -1, so it matches. Both bounds are inclusive.
                    return string.IsNullOrEmpty(criteria.ValueTo) ? compared == 0 : compared >= 0 && Compare(value, criteria.ValueTo) <= 0;
            }
        }

        private static int Compare(string value, string other)
        {
            double number, otherNumber;
            // Values are compared as numbers only when both parse as invariant-culture floats. For
            // example, '9' against '10' gives -1, whereas text order would put '10' first.
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && double.TryParse(other, NumberStyles.Float, CultureInfo.InvariantCulture, out otherNumber))
            {
                return number.CompareTo(otherNumber);
            }
            // Otherwise the ordinal case-insensitive text order is used, with null treated as
            // empty.
            return string.Compare(value ?? string.Empty, other ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
