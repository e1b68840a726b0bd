/*
 * Static helpers that to-do jobs use to interpret to-do records and their text parameters. They
 * derive the execution type from the strategy fields, read a to-do with numeric catalog values,
 * parse record ids, dates, years and catalog codes from strings, load the text of required linked
 * documents, and advance a to-do's next execution time for postponement. PostponeTodo changes the
 * to-do fields but does not save them; the caller persists them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using update.Crm.BusinessObjects;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Collections;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.Extensions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Crm.Extensions;
using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Server.TodoJobs
{
    internal static class TodoJobTools
    {
        /// <summary>
        /// JobFolder maps to "1000", and TriggerPostponed throws. Any other type returns the text
        /// of UserStrategyParameter up to the first separator, for example "Export;a;b" gives
        /// "Export", and a value without a separator is returned whole.
        /// </summary>
        public static string ParseExecutionType(IBusinessObject todo)
        {
            ExecutionType executionType = todo.GetCatalog<ExecutionType>((int)Todo.Fields.StrategyType);
            if (executionType == ExecutionType.JobFolder)
            {
                return 1000.ToString(CultureInfo.InvariantCulture);
            }
            if (executionType == ExecutionType.TriggerPostponed)
            {
                throw new NotSupportedException("Trigger execution type is only supported in mmba module. Please use Workflow Execution for server jobs.");
            }
            var combined = todo.Get((int)Todo.Fields.UserStrategyParameter);
            char separator = ParseSeparator(combined);
            int index = combined.IndexOf(separator);
            if (index >= 0)
            {
                return combined.Substring(0, index);
            }
            return combined;
        }

        /// <summary>Reads the to-do with numeric catalog values, which <c>GetCatalog</c> requires; null if it is not found.</summary>
        public static IBusinessObject ReadTodo(IInfoAreaService todos, RecordUid uid, IEnumerable<int> fieldIds)
        {
            var todo = new BusinessObject(todos, uid.RecordId) { CatalogValueEncoding = CatalogValueEncoding.NumericValue };
            return todo.Read(fieldIds) ? todo : null;
        }

        /// <summary>
        /// Turns text into a record uid. A value containing '-' is looked up by primary key (so
        /// "-5" is also looked up that way), a value that parses as Int64 such as "1234" becomes a
        /// numeric record id, and anything else goes to RecordUid.Parse. A null or empty value
        /// throws ArgumentException.
        /// </summary>
        public static RecordUid ParseRecordId(IServiceLocator services, string infoAreaId, string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                throw new ArgumentException("The record id must not ");
            }
            RecordUid uid;
            
            if (value.IndexOf('-') >= 0)
            {
                // A primary key that matches no record throws RecordNotFoundException rather than
                // returning an empty uid.
                var bo = services.GetInfoAreaService(infoAreaId).ReadByPrimaryKey(value);
                if (bo == null)
                {
                    throw new RecordNotFoundException(String.Format(CultureInfo.InvariantCulture, "Failed to read with primary key '{1}' from info area '{0}'.", infoAreaId, value));
                }
                uid = bo.Uid;
            }
            else
            {
                long num;
                if (Int64.TryParse(value, out num))
                {
                    uid = RecordUid.From(infoAreaId, RecordId.FromInt64(num));
                }
                else
                {
                    uid = RecordUid.Parse(infoAreaId, value);
                }
            }
            return uid;
        }

        /// <summary>
        /// A value containing '-' is read with the year-month-day display format. Any other value
        /// must be an integer for FromInt32YYYYMMDD, or Int32.Parse throws FormatException.
        /// </summary>
        public static DateTime ParseDate(string value)
        {
            if (value.Contains("-"))
            {
                return DateTools.FromDisplayDate(value, DateTimeFormat.Create(@"%Y-%M-%D", ':', false, ',', '.'));
            }
            return DateTools.FromInt32YYYYMMDD(Int32.Parse(value, CultureInfo.CurrentCulture));
        }

        public static DateTime ParseDateOrYear(string value)
        {
            Int32 year;
            // Only integers from 1000 to 9999 are taken as a year and return January 1 of that
            // year. For example, 999 or 10000 fall through to ParseDate.
            if (Int32.TryParse(value, out year) && (year >= 1000 && year <= 9999))
            {
                return new DateTime(year, 1, 1);
            }
            return ParseDate(value);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services",
            Justification =
                "I want to keep the service locator, so that we can later support external keys etc.")]
        public static Int32 ParseCatalog(IServiceLocator services, string value)
        {
            // NOTE: This is a hook for now. The services param should be used to parse external catalog keys or catalog references.
            return Int32.Parse(value, CultureInfo.CurrentCulture);
        }

        /// <summary>This method validates that all documents are linked and returns their text (!) as an array in the correct order!</summary>
        public static IList<String> LoadLinkedDocumentsText(IBusinessObject bo, params String[] names)
        {
            // The query runs with the services of the record's own session.
            var services = bo.Session.Services;
            // This selects the D1 documents linked to the record through D3. The row limit is set
            // very high so that all linked documents are returned.
            var command = new QueryCommand("select (D1.Name) from (D3) with (D1)");
            command.Links = new[] { bo.AsLink(127) };
            command.MaxRows = Int32.MaxValue / 2;
            // The rows are keyed by document name, with d[1] being the D1 record. When two linked
            // documents share a name, the later row replaces the earlier one.
            var dictionary =
                command.Execute(services).Rows.ToDictionaryLastKeyWins(d => d[1].Get((int)Documents.Fields.Name),
                                                                       d => d[1]);

            var documentsService = services.Get<IDocumentsService>();
            var results = new List<String>();

            // The results follow the order of names. The first name with no linked document
            // throws, so the caller gets all texts or none.
            foreach (var name in names)
            {
                IBusinessObject entry;
                if (!dictionary.TryGetValue(name, out entry))
                {
                    throw new InvalidOperationException(String.Format(CultureInfo.InvariantCulture, "Failed to get required document '{0}' linked to '{1}'!", name, bo.Uid));
                }
                results.Add(documentsService.LoadAllText(entry.Uid));
            }
            return results;
        }

        /// <summary>
        /// Moves the next execution date by the frequency: a "d" suffix adds days and an "m" suffix
        /// adds months, in either letter case. For example, "3d" adds three days. Any other suffix,
        /// such as "w", returns Finished without changing the record, and a bare "d" makes
        /// Int32.Parse throw FormatException.
        /// </summary>
        public static TodoState PostponeTodo(IBusinessObject todo, string frequency)
        {
            var next = todo.GetDateTime((int)Todo.Fields.DateNextExecutionDate, (int)Todo.Fields.TimeNextExecutionTime);
            var until = todo.GetDateTime((int)Todo.Fields.DatePause, (int)Todo.Fields.TimePause);

            if (frequency.EndsWith("d", StringComparison.OrdinalIgnoreCase))
            {
                next = next.AddDays(Int32.Parse(frequency.Substring(0, frequency.Length - 1), CultureInfo.CurrentCulture));
            }
            else
            if (frequency.EndsWith("m", StringComparison.OrdinalIgnoreCase))
            {
                next = next.AddMonths(Int32.Parse(frequency.Substring(0, frequency.Length - 1), CultureInfo.CurrentCulture));
            }
            else
            {
                return TodoState.Finished;
            }

            // Once the new execution time passes the pause limit, postponing ends and none of the
            // fields are written.
            if (next > until)
            {
                return TodoState.Finished;
            }

            // The new next execution time is stored, and the pause values are written back
            // unchanged. DefinedInTodo tells ProcessResponse to keep the to-do scheduled.
            todo.Set((int)Todo.Fields.DateNextExecutionDate, next);
            todo.Set((int)Todo.Fields.TimeNextExecutionTime, next.TimeOfDay);
            todo.Set((int)Todo.Fields.DatePause, until);
            todo.Set((int)Todo.Fields.TimePause, until.TimeOfDay);
            return TodoState.DefinedInTodo;
        }

        /// <summary>
        /// The control character with code 1 takes precedence as the separator whenever it occurs
        /// in the text; otherwise ';' is used.
        /// </summary>
        public static char ParseSeparator(string text)
        {
            return text.IndexOf('\x01') >= 0 ? '\x01' : ';';
        }
    }
}
