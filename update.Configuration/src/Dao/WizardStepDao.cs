/*
 * Loads wizard steps from the portal_wizard tables together with their events, event parameters,
 * argument definitions, sub-step arguments and conditions, and rewrites the refid columns of steps
 * and conditions. Each Find overload sends a chain of queries into one shared entity writer,
 * always filtering with the same step-id subquery: steps first, then events outer-joined to
 * parameters, argument definitions, parameters on their own, and finally condition nodes.
 * BuildWizardSteps then attaches the loose collections to their owning steps by step id, changing
 * the returned steps in place. The two Find overloads differ only in scope: one matches a single
 * config id, the other every config id of a hierarchy. ReadByName goes through the hierarchy
 * overload.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Security;
using update.Lib.Contracts;
using WizardStep = update.Configuration.Entities.WizardStep;

#endregion

namespace update.Configuration.Dao
{
	/// <summary>
	///   Data access object for wizard steps.
	/// </summary>
	[Export(typeof(IFindDao<WizardStep>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<WizardStep>), Scope = "$transient")]
	[Export(typeof(IReadByNameDao<WizardStep>), Scope = "$transient")]
	internal class WizardStepDao : SimpleDaoBase<WizardStep>, IReadByNameDao<WizardStep>
	{
		/// <summary>
		/// Matches one config id, and either the given vertical or vertical 0. The result is the
		/// writer's step collection after BuildWizardSteps has filled in each step's children.
		/// </summary>
		public override IEnumerable<WizardStep> Find(IConfigAndVerticalId configAndVertical)
		{
			// This one writer collects every entity kind read below; the root collections are
			// taken out of it only after all queries have run.
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			// Sorting by name and then verticalid DESC puts a vertical-specific row ahead of the
			// vertical-0 row that has the same name.
			DataTable table = Connection.ExecuteQuery(
				"SELECT name, wizardstepid, displaytextgroupid, displaytextid, substep, inputarguments, outputarguments, refid " +
				"FROM portal_wizardstep WHERE configid = ? AND (verticalid = ? OR verticalid = 0) ORDER BY name, verticalid DESC",
				configAndVertical.ConfigId,
				configAndVertical.VerticalId);
			// The predicate is true only for the first row of each name (column 0 here). Example:
			// rows ("Start", vertical 5) and ("Start", vertical 0) arrive in that order, so only
			// the vertical-5 step passes.
			table.Read<WizardStep>(writer, (row, previousRow) => previousRow == null || !Equals(row[0], previousRow[0]));
			// Both branches return every event, with null parameter columns when it has no
			// parameters; Oracle gets the (+) outer-join syntax and every other database gets ANSI
			// LEFT OUTER JOIN. The subquery still includes steps dropped by the name filter, and
			// BuildWizardSteps discards their events.
			if(Database.IsOracle)
				table = Connection.ExecuteQuery(
					"SELECT portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, returned_type, flag, " +
					"resulttextgroupid, resulttextid, nextstep, nr, parameter, addtoarray, vartext, javascript " +
					"FROM portal_wizardevent, portal_wizardparameter " +
					"WHERE portal_wizardevent.wizardstepid = portal_wizardparameter.wizardstepid(+) AND " +
					"portal_wizardevent.eventnr = portal_wizardparameter.eventnr(+) AND " +
					"portal_wizardevent.wizardstepid IN " +
					"(SELECT wizardstepid FROM portal_wizardstep WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
					"ORDER BY portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, portal_wizardparameter.nr",
					configAndVertical.ConfigId,
					configAndVertical.VerticalId);
			else
				table = Connection.ExecuteQuery(
					"SELECT portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, returned_type, flag, " +
					"resulttextgroupid, resulttextid, nextstep, nr, parameter, addtoarray, vartext, javascript " +
					"FROM portal_wizardevent " +
					"LEFT OUTER JOIN portal_wizardparameter " +
					"ON portal_wizardevent.wizardstepid = portal_wizardparameter.wizardstepid AND " +
					"portal_wizardevent.eventnr = portal_wizardparameter.eventnr " +
					"WHERE portal_wizardevent.wizardstepid IN " +
					"(SELECT wizardstepid FROM portal_wizardstep WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
					"ORDER BY portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, portal_wizardparameter.nr",
					configAndVertical.ConfigId,
					configAndVertical.VerticalId);
			// Located by name so that the argument filter below can check the nr column, which the
			// outer join leaves null for events without parameters.
			int nrIndex = table.ToColumnIndex("nr");
			// The join repeats an event once per parameter, so events are keyed by
			// "stepid|eventnr". Example: step 7, event 2 with three parameters gives three rows
			// that all share the key "7|2", and each row can supply one argument.
			table.Read(
				writer,
				new EntityReaderInfo<WizardStepEvent>
				{
					KeyBuilder = row => Convert.ToString(row[0]) + "|" + Convert.ToString(row[1])
				},
				new EntityReaderInfo<WizardStepArgument>
				{
					Filter = EntityDataTools.DBNullFilter(nrIndex)
				});
			// Argument definitions are ordered by argumentnr within each step and read as
			// WizardStepArgumentType entities.
			table = Connection.ExecuteQuery(
				"SELECT * FROM portal_wizardargument " +
				"WHERE wizardstepid IN (SELECT wizardstepid FROM portal_wizardstep WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
				"ORDER BY wizardstepid, argumentnr",
				configAndVertical.ConfigId,
				configAndVertical.VerticalId);
			table.Read<WizardStepArgumentType>(writer);
			// Parameters are read again on their own; BuildWizardSteps keeps only those with
			// WizardStepEventId 0 and adds them as sub-step arguments.
			table = Connection.ExecuteQuery(
				"SELECT * FROM portal_wizardparameter " +
				"WHERE wizardstepid IN (SELECT wizardstepid FROM portal_wizardstep WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
				"ORDER BY wizardstepid, nr",
				configAndVertical.ConfigId,
				configAndVertical.VerticalId);
			table.Read<WizardStepArgument>(writer);
			// This is an inner join, so a condition that has no node rows is not read at all.
			table = Connection.ExecuteQuery(
				"SELECT portal_wizardcondition.wizardstepid, portal_wizardcondition.conditionnr, portal_wizardcondition.refid, knoten, " +
				"conditiontype, variable, val, child_left, child_right, krit " +
				"FROM portal_wizardcondition, portal_wizardcond_node " +
				"WHERE portal_wizardcondition.wizardstepid = portal_wizardcond_node.wizardstepid AND " +
				"portal_wizardcondition.conditionnr = portal_wizardcond_node.conditionnr AND " +
				"portal_wizardcondition.wizardstepid IN " +
				"(select wizardstepid FROM portal_wizardstep WHERE configid = ? AND (verticalid = ? OR verticalid = 0)) " +
				"ORDER BY portal_wizardcondition.wizardstepid, portal_wizardcondition.conditionnr, knoten",
				configAndVertical.ConfigId,
				configAndVertical.VerticalId);
			// Condition rows repeat per node; the key is the step id and condition number.
			table.Read(
				writer,
				new EntityReaderInfo<WizardStepCondition>
				{
					KeyBuilder = row => Convert.ToString(row[0]) + "|" + Convert.ToString(row[1])
				},
				new EntityReaderInfo<WizardStepConditionNode>());
			// Conditions and events may come back null, and BuildWizardSteps checks them for null;
			// arguments and argument types must come back empty rather than null, because that
			// method enumerates them without a check.
			IEntityCollection<WizardStep> newSteps = writer.GetRootCollectionOrEmpty<WizardStep>();
			IEntityCollection<WizardStepCondition> conditions = writer.GetRootCollectionOrNull<WizardStepCondition>();
			IEntityCollection<WizardStepEvent> events = writer.GetRootCollectionOrNull<WizardStepEvent>();
			IEntityCollection<WizardStepArgument> arguments = writer.GetRootCollectionOrEmpty<WizardStepArgument>();
			IEntityCollection<WizardStepArgumentType> argumentTypes = writer.GetRootCollectionOrEmpty<WizardStepArgumentType>();
			BuildWizardSteps(newSteps, conditions, events, arguments, argumentTypes);
			return newSteps;
		}

		/// <summary>
		///   Updates the reference to another portal step depending on a successful/unsuccessful condition evaluation.
		/// </summary>
		public void UpdateStepReference(int refId, int wizardStepId)
		{
			Permission.DemandUpdateAccess(typeof(WizardStep));
			Connection.ExecuteStatement(
				"UPDATE portal_wizardstep SET refid = ? WHERE wizardstepid = ?",
				Sql.NullIfMin(refId),
				wizardStepId);
		}

		/// <summary>
		///   Updates the reference to another portal step depending on a successful/unsuccessful condition evaluation.
		/// </summary>
		public void UpdateConditionReference(int refId, int wizardStepId, int conditionNr)
		{
			Permission.DemandUpdateAccess(typeof(WizardStep));
			Permission.DemandUpdateAccess(typeof(WizardStepCondition));
			// A condition's refid is addressed by step id plus condition number, the same pair
			// that keys conditions when they are read.
			Connection.ExecuteStatement(
				"UPDATE portal_wizardcondition SET refid = ? WHERE wizardstepid = ? AND conditionnr = ?",
				Sql.NullIfMin(refId),
				wizardStepId,
				conditionNr);
		}

		public WizardStep ReadByName(IConfigAndVerticalId configAndVertical, string name)
		{
			// The lookup goes through the hierarchy overload of Find, using the hierarchy built
			// from the given config and vertical, not through the single-config overload.
			IEntityCollection<WizardStep> steps = Find(ConfigAndVerticalIdHierarchy.From(configAndVertical));
			// Returns null when no steps match, so TryGetByName is not called on an empty result.
			if((steps == null) || !steps.Any())
				return null;
			WizardStep step;
			// The out value is returned whether the lookup succeeded or not.
			steps.TryGetByName(name, out step);
			return step;
		}

		/// <summary>
		/// Works like the single-config Find, except that steps come from every config id in the
		/// hierarchy, whose ids Sql.InClause writes into the SQL text; only the vertical id is a
		/// bound parameter.
		/// </summary>
		public IEntityCollection<WizardStep> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			// Sorting by name, then configid DESC, then verticalid DESC means that among
			// same-named steps the one with the highest config id comes first, and within that
			// config the highest vertical id.
			DataTable table = Connection.ExecuteQuery(
				"SELECT * FROM portal_wizardstep WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0) ORDER BY name, configid DESC, verticalid DESC",
				hierarchy.VerticalId);
			// SELECT * does not fix the column order, so the name column is found by name rather
			// than assumed to be column 0.
			int columnIndexName = table.ToColumnIndex("name");
			// Only the first row of each name passes. Example: "Start" in config 3 and in config 1
			// leaves only the config-3 row.
			table.Read<WizardStep>(writer, (row, previousRow) => previousRow == null || !Equals(row[columnIndexName], previousRow[columnIndexName]));
			if(Database.IsOracle)
				table = Connection.ExecuteQuery(
					"SELECT portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, returned_type, flag, " +
					"resulttextgroupid, resulttextid, nextstep, nr, parameter, addtoarray, vartext, javascript " +
					"FROM portal_wizardevent, portal_wizardparameter " +
					"WHERE portal_wizardevent.wizardstepid = portal_wizardparameter.wizardstepid(+) AND " +
					"portal_wizardevent.eventnr = portal_wizardparameter.eventnr(+) AND " +
					"portal_wizardevent.wizardstepid IN " +
					"(SELECT wizardstepid FROM portal_wizardstep WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0)) " +
					"ORDER BY portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, portal_wizardparameter.nr",
					hierarchy.VerticalId);
			else
				table = Connection.ExecuteQuery(
					"SELECT portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, returned_type, flag, " +
					"resulttextgroupid, resulttextid, nextstep, nr, parameter, addtoarray, vartext, javascript " +
					"FROM portal_wizardevent " +
					"LEFT OUTER JOIN portal_wizardparameter " +
					"ON portal_wizardevent.wizardstepid = portal_wizardparameter.wizardstepid AND " +
					"portal_wizardevent.eventnr = portal_wizardparameter.eventnr " +
					"WHERE portal_wizardevent.wizardstepid IN " +
					"(SELECT wizardstepid FROM portal_wizardstep WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0)) " +
					"ORDER BY portal_wizardevent.wizardstepid, portal_wizardevent.eventnr, portal_wizardparameter.nr",
					hierarchy.VerticalId);
			int nrIndex = table.ToColumnIndex("nr");
			table.Read(
				writer,
				new EntityReaderInfo<WizardStepEvent>
				{
					KeyBuilder = row => Convert.ToString(row[0]) + "|" + Convert.ToString(row[1])
				},
				new EntityReaderInfo<WizardStepArgument>
				{
					Filter = EntityDataTools.DBNullFilter(nrIndex)
				});
			table = Connection.ExecuteQuery(
				"SELECT * FROM portal_wizardargument " +
				"WHERE wizardstepid IN (SELECT wizardstepid FROM portal_wizardstep WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0)) " +
				"ORDER BY wizardstepid, argumentnr",
				hierarchy.VerticalId);
			table.Read<WizardStepArgumentType>(writer);
			table = Connection.ExecuteQuery(
				"SELECT * FROM portal_wizardparameter " +
				"WHERE wizardstepid IN (SELECT wizardstepid FROM portal_wizardstep WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0)) " +
				"ORDER BY wizardstepid, nr",
				hierarchy.VerticalId);
			// These standalone parameter rows are the source for the sub-step arguments that
			// BuildWizardSteps attaches.
			table.Read<WizardStepArgument>(writer);
			table = Connection.ExecuteQuery(
				"SELECT portal_wizardcondition.wizardstepid, portal_wizardcondition.conditionnr, portal_wizardcondition.refid, knoten, " +
				"conditiontype, variable, val, child_left, child_right, krit " +
				"FROM portal_wizardcondition, portal_wizardcond_node " +
				"WHERE portal_wizardcondition.wizardstepid = portal_wizardcond_node.wizardstepid AND " +
				"portal_wizardcondition.conditionnr = portal_wizardcond_node.conditionnr AND " +
				"portal_wizardcondition.wizardstepid IN " +
				"(select wizardstepid FROM portal_wizardstep WHERE configid IN " + Sql.InClause(hierarchy) + " AND (verticalid = ? OR verticalid = 0)) " +
				"ORDER BY portal_wizardcondition.wizardstepid, portal_wizardcondition.conditionnr, knoten",
				hierarchy.VerticalId);
			table.Read(
				writer,
				new EntityReaderInfo<WizardStepCondition>
				{
					KeyBuilder = row => Convert.ToString(row[0]) + "|" + Convert.ToString(row[1])
				},
				new EntityReaderInfo<WizardStepConditionNode>());
			IEntityCollection<WizardStep> newSteps = writer.GetRootCollectionOrEmpty<WizardStep>();
			IEntityCollection<WizardStepCondition> conditions = writer.GetRootCollectionOrNull<WizardStepCondition>();
			IEntityCollection<WizardStepEvent> events = writer.GetRootCollectionOrNull<WizardStepEvent>();
			IEntityCollection<WizardStepArgument> arguments = writer.GetRootCollectionOrEmpty<WizardStepArgument>();
			IEntityCollection<WizardStepArgumentType> argumentTypes = writer.GetRootCollectionOrEmpty<WizardStepArgumentType>();
			BuildWizardSteps(newSteps, conditions, events, arguments, argumentTypes);
			return newSteps;
		}

		/// <summary>
		///   Aggregates the events and arguments of the wizard steps.
		/// </summary>
		private static void BuildWizardSteps(IEnumerable<WizardStep> steps, IEnumerable<WizardStepCondition> conditions, IEnumerable<WizardStepEvent> events, IEnumerable<WizardStepArgument> arguments, IEnumerable<WizardStepArgumentType> argumentTypes)
		{
			// A null steps argument is tolerated and nothing happens; the other four arguments get
			// no such check here, except conditions and events below.
			if(steps == null)
				return;
			// Materialized once so that the dictionary and the loop below don't enumerate the
			// source twice.
			IList<WizardStep> list = steps as IList<WizardStep> ?? steps.ToList();
			// ToDictionary throws ArgumentException if two steps share an Id.
			Dictionary<int, WizardStep> stepsById = list.ToDictionary(s => s.Id);
			// Argument types are grouped per step up front, so each step needs one dictionary
			// lookup instead of a scan.
			Dictionary<int, List<WizardStepArgumentType>> argumentTypesByStepId = argumentTypes.GroupBy(at => at.WizardStepId).ToDictionary(gdc => gdc.Key, gdc => gdc.ToList());
			foreach(WizardStep step in list)
			{
				List<WizardStepArgumentType> types;
				// A step that has argument types gets a new Arguments collection; a step without
				// any keeps whatever Arguments it already had.
				if(argumentTypesByStepId.TryGetValue(step.Id, out types))
					step.Arguments = EntityCollection.Create(types);
			}
			if(conditions != null)
				foreach(WizardStepCondition condition in conditions)
				{
					WizardStep step;
					// A child whose step id is not among the kept steps is skipped; this covers
					// children of steps dropped by the name filter in Find.
					if(stepsById.TryGetValue(condition.WizardStepId, out step))
					{
						// Collections are created only on first use, so a step with no conditions
						// keeps its existing Conditions value, which may be null.
						if(step.Conditions == null)
							step.Conditions = EntityCollection.Create<WizardStepCondition>();
						step.Conditions.Add(condition);
					}
				}
			if(events != null)
				foreach(WizardStepEvent eventt in events)
				{
					WizardStep step;
					if(stepsById.TryGetValue(eventt.WizardStepId, out step))
					{
						if(step.Events == null)
							step.Events = EntityCollection.Create<WizardStepEvent>();
						step.Events.Add(eventt);
					}
				}
			// Only arguments not tied to an event (WizardStepEventId 0) become sub-step arguments.
			// Example: a parameter row for step 7 with event id 0 goes into step 7's
			// SubStepArguments; one with event id 2 is skipped here.
			foreach(WizardStepArgument argument in arguments.Where(a => a.WizardStepEventId == 0))
			{
				WizardStep step;
				if(stepsById.TryGetValue(argument.WizardStepId, out step))
				{
					if(step.SubStepArguments == null)
						step.SubStepArguments = EntityCollection.Create<WizardStepArgument>();
					step.SubStepArguments.Add(argument);
				}
			}
		}
	}
}
