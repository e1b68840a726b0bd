/*
 * Writes a process definition as a nested tree: a process element with its settings, then arrays
 * of phases, data providers, storage entries and metrics. Phases hold their own activate and
 * can-activate condition arrays plus metrics, and conditions nest their children recursively.
 * Default values are left out: null strings, None flags and the Active state. A null collection
 * leaves out its whole array, while an empty one writes an empty array, so a reader can tell the
 * two apart.
 */
using update.Configuration.Contracts;
using update.Configuration.Web.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	static class ProcessExtensions
	{
		public static void Feed(this Process unit, IChannelWriter writer)
		{
			writer.WriteElementStart("process");
			// unitId is always written, unlike the optional texts that follow.
			writer.Write("unitId", unit.UnitId);
			writer.WriteIfNotNull("name", unit.Name);
			writer.WriteIfNotNull("header", unit.Header);
			writer.WriteIfNotNull("description", unit.Description);
			if (unit.Flags != ProcessFlags.None)
				writer.Write("flags", (int)unit.Flags);
			writer.WriteIfNotNull("stepName", unit.StepName);
			writer.WriteIfNotNull("helpText", unit.HelpText);
			// The state is written by its enum name only when it is not Active, so a missing state
			// means Active.
			if (unit.State != ProcessState.Active)
				writer.Write("state", unit.State.ToString());

			if (unit.Phases != null)
			{
				writer.WriteArrayStart("phases");
				foreach (var phase in unit.Phases)
					phase.Feed(writer);
				writer.WriteArrayEnd();
			}

			if (unit.DataProviders != null)
			{
				writer.WriteArrayStart("dataProviders");
				foreach (var dataProvider in unit.DataProviders)
					dataProvider.Feed(writer);
				writer.WriteArrayEnd();
			}

			if (unit.StorageEntries != null)
			{
				writer.WriteArrayStart("storageEntries");
				foreach (var storageEntry in unit.StorageEntries)
					storageEntry.Feed(writer);
				writer.WriteArrayEnd();
			}

			if (unit.Metrics != null)
			{
				writer.WriteArrayStart("metrics");
				foreach (var metric in unit.Metrics)
					metric.Feed(writer);
				writer.WriteArrayEnd();
			}

			writer.WriteElementEnd();
		}

		/// <summary>
		/// The same metric shape is used for metrics at process level and at phase level.
		/// </summary>
		public static void Feed(this ProcessMetric unit, IChannelWriter writer)
		{
			writer.WriteElementStart("metric");
			writer.WriteIfNotNull("dataProvider", unit.DataProvider);
			writer.WriteIfNotNull("expressionType", unit.ExpressionType);
			writer.WriteIfNotNull("expression", unit.Expression);
			writer.WriteIfNotNull("view", unit.View);
			writer.WriteIfNotNull("helpText", unit.HelpText);
			writer.WriteElementEnd();
		}

		public static void Feed(this ProcessDataProvider unit, IChannelWriter writer)
		{
			writer.WriteElementStart("dataProvider");
			writer.WriteIfNotNull("name", unit.Name);
			writer.WriteIfNotNull("action", unit.Action);
			writer.WriteElementEnd();
		}

		public static void Feed(this ProcessStorageEntry unit, IChannelWriter writer)
		{
			writer.WriteElementStart("storageEntry");
			writer.WriteIfNotNull("name", unit.Name);
			writer.WriteIfNotNull("dataProvider", unit.DataProvider);
			writer.WriteIfNotNull("expressionType", unit.ExpressionType);
			writer.WriteIfNotNull("expression", unit.Expression);
			writer.WriteElementEnd();
		}

        public static void Feed(this ProcessPhase unit, IChannelWriter writer)
		{
			writer.WriteElementStart("phase");
			// processId is left out when it is negative.
			writer.WriteIfNotNegative("processId", unit.ProcessId);
			writer.WriteIfNotNull("name", unit.Name);
			writer.WriteIfNotNull("description", unit.Description);
			// nr is always written, zero included.
			writer.Write("nr", unit.Nr);
			if (unit.Flags != ProcessPhaseFlags.None)
				writer.Write("flags", (int)unit.Flags);
			writer.WriteIfNotNull("text", unit.Text);
			writer.WriteIfNotNull("helpText", unit.HelpText);
			writer.WriteIfNotNull("stepName", unit.StepName);
			writer.WriteIfNotNull("view", unit.View);
			// Activate conditions and can-activate conditions are kept in separate arrays that
			// share the same condition shape.
			if (unit.ActivateConditions != null)
			{
				writer.WriteArrayStart("activateConditions");
				foreach (var condition in unit.ActivateConditions)
					condition.Feed(writer);
				writer.WriteArrayEnd();
			}
			if (unit.CanActivateConditions != null)
			{
				writer.WriteArrayStart("canActivateConditions");
				foreach (var condition in unit.CanActivateConditions)
					condition.Feed(writer);
				writer.WriteArrayEnd();
			}
			if (unit.Metrics != null)
			{
				writer.WriteArrayStart("metrics");
				foreach (var metric in unit.Metrics)
					metric.Feed(writer);
				writer.WriteArrayEnd();
			}
			writer.WriteElementEnd();
		}

        /// <summary>
        /// Each child goes through this same method, so a nested condition tree is written to its
        /// full depth.
        /// </summary>
        public static void Feed(this ProcessCondition unit, IChannelWriter writer)
		{
			writer.WriteElementStart("condition");
			writer.WriteIfNotNull("dataProvider", unit.DataProvider);
			writer.WriteIfNotNull("expressionType", unit.ExpressionType);
			writer.WriteIfNotNull("expression", unit.Expression);
            if (unit.Children != null)
            {
                writer.WriteArrayStart("children");
                foreach (var child in unit.Children)
                    child.Feed(writer);
                writer.WriteArrayEnd();
            }
			writer.WriteElementEnd();
		}
	}
}
