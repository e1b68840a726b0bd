/*
 * Schedules and runs KPI calculations and keeps a definition's conditions, results and scheduling
 * to-dos in step with it. Save, update and delete hooks validate the definition, set its first
 * next run, create the to-do that triggers the job, move that to-do's due time and finally delete
 * the to-dos, conditions and results. ScheduledExecution is the job's entry point. It runs
 * Calculate, which filters the info area by the definition's conditions and stores an aggregate.
 * It then raises the execution count and stores the next run from NextRun. RescheduleExecution
 * then realigns the request to-do with that next run.
 */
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
using update.Crm.Contracts.Schema;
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
    /// The calculation of KPI definitions (K1). A run aggregates a numeric field (FieldID, one that
    /// <see cref="IKPIDefinitionService"/> allows) of the records of the definition's info area (InfoAreaID) that pass
    /// all the definition's conditions (K2: FieldID, Operator as a <see cref="ComparisonOperator"/> code, Value and, for
    /// Between, Value2) with the CalculationMethod (<see cref="Count"/>, <see cref="Sum"/>, <see cref="Average"/>,
    /// <see cref="Minimum"/>, <see cref="Maximum"/>), and writes a result (K3) linked to the definition: the target
    /// value, the result, the attainment (the result in percent of the target) and the deviation (result - target);
    /// CsvSize holds the number of records aggregated. The definition's schedule starts at CalculationStartDate/Time and
    /// repeats (CalculationRepeatMode <see cref="RepeatOnce"/>, daily, weekly, monthly or yearly, every
    /// CalculationRepeatInterval) until CalculationRepeatEndsOn or CalculationRepeatEndsAfterCount runs; its next run is
    /// CalculationNextRunDate/Time (empty when no run follows). A new definition gets a to-do (TD) that runs the
    /// calculation as the server's to-do job 22 ("22;K1;&lt;record id&gt;" as strategy parameter, due at the next
    /// run). Init must run before any other member is used.
    /// </summary>
    [Export(typeof(IKpiCalculationService), Scope = "update/Session/CrmBase")]
    internal sealed class KpiCalculationService : IKpiCalculationService, IInitAndDisposableService
    {
        /// <summary>
        /// Calculation method codes as stored in CalculationMethod; Validate accepts exactly the
        /// range Count to Maximum.
        /// </summary>
        internal const short Count = 0;
        internal const short Sum = 1;
        internal const short Average = 2;
        internal const short Minimum = 3;
        internal const short Maximum = 4;

        /// <summary>
        /// Repeat mode codes as stored in CalculationRepeatMode; NextRun throws for any other
        /// value.
        /// </summary>
        internal const short RepeatOnce = 0;
        private const short RepeatDaily = 1;
        private const short RepeatWeekly = 2;
        private const short RepeatMonthly = 3;
        private const short RepeatYearly = 4;

        /// <summary>The to-do type of the server's KPI calculation job (TodoJob/22).</summary>
        internal const string TodoJobType = "22";

        // The to-do (TD) fields the job and the to-do monitor read; those the server jobs name are taken from Todo.Fields
        // (the due date and time, fields 11 and 12, are what the jobs read as the pause).
        private const int TodoRepId = 0;
        private const int TodoDone = 3;
        private const int TodoType = 4;
        private const int TodoNextDate = (int)Todo.Fields.DateNextExecutionDate;
        private const int TodoNextTime = (int)Todo.Fields.TimeNextExecutionTime;
        private const int TodoDueDate = (int)Todo.Fields.DatePause;
        private const int TodoDueTime = (int)Todo.Fields.TimePause;
        private const int TodoState = (int)Todo.Fields.DashboardState;
        private const int TodoName = 21;
        private const int TodoStrategyParameter = (int)Todo.Fields.UserStrategyParameter;

        /// <summary>
        /// The operator codes a condition may use. ConditionOperator rejects anything else, both
        /// when a condition is saved and when it becomes a filter.
        /// </summary>
        private static readonly ComparisonOperator[] ConditionOperators =
        {
            ComparisonOperator.Equal, ComparisonOperator.NotEqual, ComparisonOperator.Greater, ComparisonOperator.GreaterEqual,
            ComparisonOperator.Less, ComparisonOperator.LessEqual, ComparisonOperator.Like, ComparisonOperator.Between
        };

        private IServiceLocator _services;

        public void Init(IServiceLocator services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }
            // A later Init replaces the locator.
            _services = services;
        }

        public void Dispose()
        {
            _services = null;
        }

        public void NewDefinitionBeforeSave(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }
            // Throws ArgumentException for an unknown method, info area or disallowed field before
            // any field is changed.
            Validate(businessObject);
            // An empty start date schedules the first run for now; the start time is read only
            // together with a filled start date.
            DateTime start = IsEmpty(businessObject, KpiDefinitionFieldIds.CalculationStartDate)
                ? DateTime.Now
                : businessObject.GetDateTime(KpiDefinitionFieldIds.CalculationStartDate, KpiDefinitionFieldIds.CalculationStartTime);
            SetNextRun(businessObject, start);
            // Starting at 0 lets ScheduledExecution tell a definition that has never run from one
            // whose schedule has ended.
            businessObject.Set(KpiDefinitionFieldIds.CalculationExecutionCount, (short)0);
        }

        public void NewDefinitionAfterSave(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }
            IInfoAreaService todos = _services.GetInfoAreaService(InfoAreaIds.Todos);
            // Catalog fields are set by numeric code, hence the invariant number strings below.
            var todo = new BusinessObject(todos) { CatalogValueEncoding = CatalogValueEncoding.NumericValue };
            // The owner of the to-do is the current session user's rep.
            todo.Set(TodoRepId, _services.Get<ICrmBaseSession>().User.RepId.ToString(CultureInfo.InvariantCulture));
            todo.Set(TodoDone, false);
            todo.Set(TodoType, ((int)Contracts.Catalogs.TodoType.Owner).ToString(CultureInfo.InvariantCulture));
            todo.Set(TodoState, ((int)TodoStarted.Today).ToString(CultureInfo.InvariantCulture));
            todo.Set(TodoName, businessObject.Get(KpiDefinitionFieldIds.Name));
            // The parameter embeds the definition's record id; FindTodos finds this to-do again by
            // this exact text.
            todo.Set(TodoStrategyParameter, TodoParameter(businessObject.RecordId));
            // Expects the next run that NewDefinitionBeforeSave set before the save.
            DateTime next = businessObject.GetDateTime(KpiDefinitionFieldIds.CalculationNextRunDate, KpiDefinitionFieldIds.CalculationNextRunTime);
            SetTodoDue(todo, next);
            todo.New();
        }

        public bool ScheduledExecution(RecordId recordId)
        {
            IBusinessObject definition = ReadDefinition(recordId);
            // A definition that is gone or whose schedule has ended needs no run: the request can be removed.
            if (definition == null || IsEmpty(definition, KpiDefinitionFieldIds.CalculationNextRunDate)
                && definition.GetInt16(KpiDefinitionFieldIds.CalculationExecutionCount) > 0)
            {
                return false;
            }

            // The result record is written before the count and next run change.
            Calculate(definition);

            // For example, with EndsAfterCount 3, the third run passes count 3 and NextRun returns
            // null.
            short count = (short)(definition.GetInt16(KpiDefinitionFieldIds.CalculationExecutionCount) + 1);
            // An empty next run date can only reach this point with a count of 0, so such a
            // definition is calculated once, due now.
            DateTime due = IsEmpty(definition, KpiDefinitionFieldIds.CalculationNextRunDate)
                ? DateTime.Now
                : definition.GetDateTime(KpiDefinitionFieldIds.CalculationNextRunDate, KpiDefinitionFieldIds.CalculationNextRunTime);
            definition.Set(KpiDefinitionFieldIds.CalculationExecutionCount, count);
            // Passing now skips repetitions already in the past, so a late job does not cause a
            // series of catch-up runs.
            DateTime? next = NextRun(definition, due, count, DateTime.Now);
            if (next.HasValue)
            {
                SetNextRun(definition, next.Value);
            }
            else
            {
                // Clearing both fields ends the schedule; the next ScheduledExecution then returns
                // false.
                definition.Clear(KpiDefinitionFieldIds.CalculationNextRunDate);
                definition.Clear(KpiDefinitionFieldIds.CalculationNextRunTime);
            }
            definition.Update();
            return true;
        }

        public bool RescheduleExecution(RecordId recordId, IBusinessObject requestTodo)
        {
            if (requestTodo == null)
            {
                throw new ArgumentNullException("requestTodo");
            }
            IBusinessObject definition = ReadDefinition(recordId);
            // Nothing to do when the definition is gone or its schedule has ended.
            if (definition == null || IsEmpty(definition, KpiDefinitionFieldIds.CalculationNextRunDate))
            {
                return false;
            }

            DateTime next = definition.GetDateTime(KpiDefinitionFieldIds.CalculationNextRunDate, KpiDefinitionFieldIds.CalculationNextRunTime);
            // When the to-do already holds the same next date and time, it is left as it is, and
            // false tells the caller there is nothing to save.
            if (!IsEmpty(requestTodo, TodoNextDate) && requestTodo.GetDateTime(TodoNextDate, TodoNextTime) == next)
            {
                return false;
            }
            // The caller (the to-do job) saves the to-do.
            SetTodoDue(requestTodo, next);
            return true;
        }

        public void KpiDefinitionBeforeUpdate(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }
            IBusinessObject stored = ReadDefinition(businessObject.RecordId);
            // An update may carry only the changed fields. Each of the three validated fields is
            // therefore taken from the update when present, otherwise from the stored record. When
            // there is no stored record, the update's value is used even if it is absent.
            var merged = new Dictionary<int, string>();
            foreach (int fieldId in new[] { KpiDefinitionFieldIds.InfoAreaID, KpiDefinitionFieldIds.FieldID, KpiDefinitionFieldIds.CalculationMethod })
            {
                merged[fieldId] = businessObject.FieldIds.Contains(fieldId) || stored == null ? businessObject.Get(fieldId) : stored.Get(fieldId);
            }
            Validate(merged[KpiDefinitionFieldIds.InfoAreaID], merged[KpiDefinitionFieldIds.FieldID], merged[KpiDefinitionFieldIds.CalculationMethod]);

            // A new start restarts the schedule.
            if (businessObject.FieldIds.Contains(KpiDefinitionFieldIds.CalculationStartDate) && !IsEmpty(businessObject, KpiDefinitionFieldIds.CalculationStartDate))
            {
                SetNextRun(businessObject, businessObject.GetDateTime(KpiDefinitionFieldIds.CalculationStartDate, KpiDefinitionFieldIds.CalculationStartTime));
                // The count is reset with it, so EndsAfterCount counts again from the new start.
                businessObject.Set(KpiDefinitionFieldIds.CalculationExecutionCount, (short)0);
            }
        }

        public void KpiDefinitionUpdated(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }
            // Reads the stored definition instead of the passed object, so the due time reflects
            // the saved next run.
            IBusinessObject definition = ReadDefinition(businessObject.RecordId);
            if (definition == null || IsEmpty(definition, KpiDefinitionFieldIds.CalculationNextRunDate))
            {
                return;
            }
            DateTime next = definition.GetDateTime(KpiDefinitionFieldIds.CalculationNextRunDate, KpiDefinitionFieldIds.CalculationNextRunTime);
            // Every to-do that carries this definition's strategy parameter is moved; none is
            // created if none exists.
            foreach (IBusinessObject todo in FindTodos(businessObject.RecordId))
            {
                SetTodoDue(todo, next);
                todo.Update();
            }
        }

        public void KpiDefinitionConditionBeforeSave(IBusinessObject businessObject)
        {
            if (businessObject == null)
            {
                throw new ArgumentNullException("businessObject");
            }
            string infoAreaId = businessObject.Get(KpiDefinitionConditionFieldIds.InfoAreaID);
            string statNo = businessObject.Get(KpiDefinitionConditionFieldIds.KpiDefinitionStatNo);
            string seqNo = businessObject.Get(KpiDefinitionConditionFieldIds.KpiDefinitionSeqNo);
            // Only a condition tied to a definition is checked against it; otherwise the info area
            // must be given on the condition itself.
            if (!string.IsNullOrEmpty(statNo) && !string.IsNullOrEmpty(seqNo))
            {
                // int.Parse throws FormatException for a non-numeric StatNo or SeqNo.
                IBusinessObject definition = ReadDefinition(RecordId.FromStatNoSeqNo(
                    int.Parse(statNo, CultureInfo.InvariantCulture), int.Parse(seqNo, CultureInfo.InvariantCulture)));
                string definitionInfoAreaId = definition == null ? null : definition.Get(KpiDefinitionFieldIds.InfoAreaID);
                // An empty condition info area is filled from the definition. If the definition is
                // not found, it stays empty and InfoAreaSchema below throws.
                if (string.IsNullOrEmpty(infoAreaId))
                {
                    infoAreaId = definitionInfoAreaId;
                    businessObject.Set(KpiDefinitionConditionFieldIds.InfoAreaID, infoAreaId);
                }
                else if (!string.IsNullOrEmpty(definitionInfoAreaId) && infoAreaId != definitionInfoAreaId)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        "The condition's info area '{0}' is not the KPI definition's info area '{1}'.", infoAreaId, definitionInfoAreaId));
                }
            }

            IInfoAreaSchema infoArea = InfoAreaSchema(infoAreaId);
            IFieldSchema field;
            // Any existing field of the info area is accepted; the numeric check applies only to
            // the definition's aggregated field.
            if (!int.TryParse(businessObject.Get(KpiDefinitionConditionFieldIds.FieldID), NumberStyles.Integer, CultureInfo.InvariantCulture, out int fieldId)
                || !infoArea.TryGetField(fieldId, out field))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "The condition's field '{0}' does not exist in info area '{1}'.", businessObject.Get(KpiDefinitionConditionFieldIds.FieldID), infoAreaId));
            }
            ComparisonOperator op = ConditionOperator(businessObject.Get(KpiDefinitionConditionFieldIds.Operator));
            // Only Between needs Value2; for other operators ToFilter ignores it.
            if (op == ComparisonOperator.Between && IsEmpty(businessObject, KpiDefinitionConditionFieldIds.Value2))
            {
                throw new ArgumentException("A condition with the operator Between needs a second value (Value2).");
            }
        }

        public void KpiDefinitionDeleted(RecordUid uid)
        {
            // To-dos are deleted first, found by the same strategy parameter text written at
            // creation.
            foreach (IBusinessObject todo in FindTodos(uid.RecordId))
            {
                todo.Delete();
            }
            // The definition is already deleted: its records are found by its id.
            IFilterNode ofDefinition = OfDefinition(uid.RecordId);
            foreach (string infoAreaId in new[] { InfoAreaIds.KpiDefinitionCondition, InfoAreaIds.KpiCalculationResult })
            {
                // ToList materializes the results before deleting, so the deletions do not change
                // the sequence being enumerated.
                foreach (IBusinessObject child in _services.GetInfoAreaService(infoAreaId).Find(ofDefinition, KpiDefinitionConditionFieldIds.StatNo).ToList())
                {
                    child.Delete();
                }
            }
        }

        /// <summary>
        /// The next run after a run that was due at <paramref name="due"/> and was the <paramref name="count"/>th: the
        /// first repetition after <paramref name="now"/>, or null when the definition runs once or its repetitions end.
        /// </summary>
        internal static DateTime? NextRun(IBusinessObject definition, DateTime due, int count, DateTime now)
        {
            short mode = definition.GetInt16(KpiDefinitionFieldIds.CalculationRepeatMode);
            // An interval of 0 or less counts as 1, so the loop below always advances.
            int interval = Math.Max(1, (int)definition.GetInt16(KpiDefinitionFieldIds.CalculationRepeatInterval));
            short endsAfter = definition.GetInt16(KpiDefinitionFieldIds.CalculationRepeatEndsAfterCount);
            // && binds tighter than ||. RepeatOnce always ends. Otherwise the run count limits
            // repetitions only when it is above 0; for example, 5 stops after the fifth run.
            if (mode == RepeatOnce || endsAfter > 0 && count >= endsAfter)
            {
                return null;
            }

            // Steps from the due time, not from now, so the time of day is kept. For example, with
            // daily interval 2, due Monday 08:00 and now Thursday 09:00, the steps are Wednesday
            // 08:00 (still past) and then Friday 08:00.
            DateTime next = due;
            do
            {
                switch (mode)
                {
                    case RepeatDaily: next = next.AddDays(interval); break;
                    case RepeatWeekly: next = next.AddDays(7 * interval); break;
                    // AddMonths clamps to the month's last day, so a run due on the 31st moves to
                    // an earlier day in shorter months and continues from there.
                    case RepeatMonthly: next = next.AddMonths(interval); break;
                    case RepeatYearly: next = next.AddYears(interval); break;
                    default:
                        throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unknown KPI repeat mode {0}.", mode));
                }
            }
            while (next <= now);

            // The end date compares by date only, so a run on the end date itself is still
            // allowed.
            if (!IsEmpty(definition, KpiDefinitionFieldIds.CalculationRepeatEndsOn)
                && next.Date > definition.GetDate(KpiDefinitionFieldIds.CalculationRepeatEndsOn))
            {
                return null;
            }
            return next;
        }

        /// <summary>Computes the definition's value now and writes it as a result (K3) linked to the definition.</summary>
        private IBusinessObject Calculate(IBusinessObject definition)
        {
            string infoAreaId = definition.Get(KpiDefinitionFieldIds.InfoAreaID);
            short method = definition.GetInt16(KpiDefinitionFieldIds.CalculationMethod);
            // Validate also returns the field to select; for a count without a field, it supplies
            // one so the find has a column.
            int fieldId = Validate(infoAreaId, definition.Get(KpiDefinitionFieldIds.FieldID), method.ToString(CultureInfo.InvariantCulture));

            IFilterNode ofDefinition = OfDefinition(definition.RecordId);
            // Only conditions whose info area is empty or equal to the definition's apply; others
            // are skipped without error.
            List<IFilterNode> conditions = _services.GetInfoAreaService(InfoAreaIds.KpiDefinitionCondition)
                .Find(ofDefinition, KpiDefinitionConditionFieldIds.InfoAreaID, KpiDefinitionConditionFieldIds.FieldID,
                    KpiDefinitionConditionFieldIds.Operator, KpiDefinitionConditionFieldIds.Value, KpiDefinitionConditionFieldIds.Value2)
                .Where(c => string.IsNullOrEmpty(c.Get(KpiDefinitionConditionFieldIds.InfoAreaID)) || c.Get(KpiDefinitionConditionFieldIds.InfoAreaID) == infoAreaId)
                .Select(ToFilter)
                .ToList();

            IFindCommand find = _services.GetInfoAreaService(infoAreaId).Find().Select(fieldId);
            if (conditions.Count > 0)
            {
                // All conditions must hold; without any condition, every record of the info area
                // is read.
                find.Filter = Filter.And(conditions);
            }
            find.LimitTo(-1).Execute();

            // Values are parsed as invariant floats and empty ones are skipped, so they count for
            // Count but not for the other methods.
            List<double> values = find.Results.Select(bo => bo.Get(fieldId)).Where(v => !string.IsNullOrEmpty(v))
                .Select(v => double.Parse(v, NumberStyles.Float, CultureInfo.InvariantCulture)).ToList();
            int records = find.Results.Count();
            double result = Aggregate(method, records, values);
            double target = definition.GetDouble(KpiDefinitionFieldIds.TargetValue);

            var kpiResult = new BusinessObject(_services.GetInfoAreaService(InfoAreaIds.KpiCalculationResult));
            kpiResult.Set(KpiCalculationResultFieldIds.TargetValue, target);
            kpiResult.Set(KpiCalculationResultFieldIds.ResultValue, result);
            // Attainment is the result in percent of the target, and 0 when the target is 0. For
            // example, result 45 and target 60 give 75, with deviation -15.
            kpiResult.Set(KpiCalculationResultFieldIds.Attainment, target != 0 ? 100.0 * result / target : 0.0);
            kpiResult.Set(KpiCalculationResultFieldIds.Deviation, result - target);
            // Holds the number of matching records, not the number of non-empty values.
            kpiResult.Set(KpiCalculationResultFieldIds.CsvSize, records);
            // Created with a link to the definition.
            kpiResult.New(definition.AsLink());
            return kpiResult;
        }

        /// <summary>The aggregate of the values (the count counts the records, with or without a value).</summary>
        internal static double Aggregate(short method, int records, IList<double> values)
        {
            switch (method)
            {
                // Example: 4 records with values 10 and 20 give Count 4, Sum 30, Average 15,
                // Minimum 10 and Maximum 20; with no values, all except Count give 0.
                case Count: return records;
                case Sum: return values.Sum();
                case Average: return values.Count == 0 ? 0.0 : values.Average();
                case Minimum: return values.Count == 0 ? 0.0 : values.Min();
                case Maximum: return values.Count == 0 ? 0.0 : values.Max();
                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Unknown KPI calculation method {0}.", method));
            }
        }

        private static IFilterNode ToFilter(IBusinessObject condition)
        {
            // The field id is read as a 16-bit integer.
            int fieldId = condition.GetInt16(KpiDefinitionConditionFieldIds.FieldID);
            ComparisonOperator op = ConditionOperator(condition.Get(KpiDefinitionConditionFieldIds.Operator));
            string value = condition.Get(KpiDefinitionConditionFieldIds.Value);
            // Between becomes two inclusive comparisons joined by And, with Value as the lower
            // bound and Value2 as the upper.
            if (op == ComparisonOperator.Between)
            {
                return Filter.And(
                    Filter.Compare(Filter.Field(fieldId), ComparisonOperator.GreaterEqual, Filter.Value(value)),
                    Filter.Compare(Filter.Field(fieldId), ComparisonOperator.LessEqual, Filter.Value(condition.Get(KpiDefinitionConditionFieldIds.Value2))));
            }
            return Filter.Compare(Filter.Field(fieldId), op, Filter.Value(value));
        }

        private static ComparisonOperator ConditionOperator(string code)
        {
            int value;
            // The code must be an integer whose enum value is in ConditionOperators; a non-number
            // or another ComparisonOperator member throws.
            if (!int.TryParse(code, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                || !ConditionOperators.Contains((ComparisonOperator)value))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unknown KPI condition operator '{0}'.", code));
            }
            return (ComparisonOperator)value;
        }

        private void Validate(IBusinessObject definition)
        {
            Validate(definition.Get(KpiDefinitionFieldIds.InfoAreaID), definition.Get(KpiDefinitionFieldIds.FieldID), definition.Get(KpiDefinitionFieldIds.CalculationMethod));
        }

        /// <summary>
        /// Checks that the info area and field may take part in a KPI definition (a count needs no field) and that the
        /// method is known; returns the field id (0 for a count without a field).
        /// </summary>
        private int Validate(string infoAreaId, string fieldIdText, string methodText)
        {
            short method;
            // An empty method means Count.
            if (!short.TryParse(string.IsNullOrEmpty(methodText) ? "0" : methodText, NumberStyles.Integer, CultureInfo.InvariantCulture, out method)
                || method < Count || method > Maximum)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unknown KPI calculation method '{0}'.", methodText));
            }

            IInfoAreaSchema infoArea = InfoAreaSchema(infoAreaId);
            if (method == Count && string.IsNullOrEmpty(fieldIdText))
            {
                // The StatNo field when the schema has one, else the first field id. It only gives
                // the find a column, since a count ignores values.
                return infoArea.FieldIdStatNo >= 0 ? infoArea.FieldIdStatNo : infoArea.FieldIds.First();
            }
            int fieldId;
            IFieldSchema field;
            if (!int.TryParse(fieldIdText, NumberStyles.Integer, CultureInfo.InvariantCulture, out fieldId)
                || !infoArea.TryGetField(fieldId, out field) || !KPIDefinitionService.IsAllowed(infoArea, field))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                    "The field '{0}' of info area '{1}' cannot take part in a KPI definition (a numeric field is needed).", fieldIdText, infoAreaId));
            }
            return fieldId;
        }

        private IInfoAreaSchema InfoAreaSchema(string infoAreaId)
        {
            IInfoAreaSchema infoArea;
            if (string.IsNullOrEmpty(infoAreaId) || !_services.Get<IDatabaseSchema>().TryGetInfoArea(infoAreaId, out infoArea))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The info area '{0}' does not exist.", infoAreaId));
            }
            return infoArea;
        }

        private IBusinessObject ReadDefinition(RecordId recordId)
        {
            IInfoAreaService definitions = _services.GetInfoAreaService(InfoAreaIds.KpiDefinition);
            var definition = new BusinessObject(definitions, recordId);
            // An invalid id returns null without reading. A failed read also yields null, which
            // callers treat as a missing definition.
            return recordId.IsValid && definition.Read(definitions.Schema.FieldIds) ? definition : null;
        }

        private IEnumerable<IBusinessObject> FindTodos(RecordId recordId)
        {
            return _services.GetInfoAreaService(InfoAreaIds.Todos)
                .Find(Filter.Equals(TodoStrategyParameter, TodoParameter(recordId)), TodoStrategyParameter, TodoNextDate, TodoNextTime)
                .ToList();
        }

        private static string TodoParameter(RecordId recordId)
        {
            // The record id is written as its Int64 value in invariant digits.
            return string.Format(CultureInfo.InvariantCulture, "{0};{1};{2}", TodoJobType, InfoAreaIds.KpiDefinition, recordId.ToInt64());
        }

        /// <summary>The filter on the records of the definition (its conditions and results), by its StatNo and SeqNo.</summary>
        private static IFilterNode OfDefinition(RecordId definition)
        {
            var key = definition.ToStatNoSeqNo();
            return Filter.And(
                Filter.Equals(KpiDefinitionConditionFieldIds.KpiDefinitionStatNo, key.StatNo.ToString(CultureInfo.InvariantCulture)),
                Filter.Equals(KpiDefinitionConditionFieldIds.KpiDefinitionSeqNo, key.SeqNo.ToString(CultureInfo.InvariantCulture)));
        }

        private static void SetNextRun(IBusinessObject definition, DateTime next)
        {
            // Date and time are kept in separate fields; GetDateTime joins them again when read.
            definition.Set(KpiDefinitionFieldIds.CalculationNextRunDate, next.Date);
            definition.Set(KpiDefinitionFieldIds.CalculationNextRunTime, next.TimeOfDay);
        }

        private static void SetTodoDue(IBusinessObject todo, DateTime due)
        {
            // The next-execution pair and the pause pair receive the same date and time.
            todo.Set(TodoNextDate, due.Date);
            todo.Set(TodoNextTime, due.TimeOfDay);
            todo.Set(TodoDueDate, due.Date);
            todo.Set(TodoDueTime, due.TimeOfDay);
        }

        private static bool IsEmpty(IBusinessObject bo, int fieldId)
        {
            // A field counts as empty when its text is null or empty.
            return string.IsNullOrEmpty(bo.Get(fieldId));
        }
    }
}
