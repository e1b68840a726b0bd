/*
 * Writes a process step with its settings, followed by arrays of validators, dispatchers and data
 * providers. Null strings, None flags and the Active state are left out, and a null collection
 * leaves out its array.
 */
using update.Configuration.Contracts;
using update.Configuration.Web.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Extensions
{
	static class ProcessStepExtensions
	{
		public static void Feed(this ProcessStep unit, IChannelWriter writer)
		{
			writer.WriteElementStart("step");
			writer.WriteIfNotNull("name", unit.Name);
			writer.WriteIfNotNull("description", unit.Description);
			if (unit.Flags != ProcessStepFlags.None)
				writer.Write("flags", (int)unit.Flags);
			writer.WriteIfNotNull("action", unit.Action);
			writer.WriteIfNotNull("helpText", unit.HelpText);

			// configId and unitId are always written.
			writer.Write("configId", unit.ConfigurationId);
			writer.Write("unitId", unit.UnitId);
			if (unit.State != ProcessState.Active)
				writer.Write("state", unit.State.ToString());

			if (unit.Validators != null)
			{
				writer.WriteArrayStart("validators");
				foreach (var validator in unit.Validators)
					validator.Feed(writer);
				writer.WriteArrayEnd();
			}

			if (unit.Dispatchers != null)
			{
				writer.WriteArrayStart("dispatchers");
				foreach (var dispatcher in unit.Dispatchers)
					dispatcher.Feed(writer);
				writer.WriteArrayEnd();
			}

			if (unit.DataProviders != null)
			{
				writer.WriteArrayStart("dataProviders");
				foreach (var dataProvider in unit.DataProviders)
					dataProvider.Feed(writer);
				writer.WriteArrayEnd();
			}

			writer.WriteElementEnd();
		}

		public static void Feed(this ProcessStepValidator unit, IChannelWriter writer)
		{
			// Validators are written under the element name "stepValidator", and each one carries
			// its expression and the errorText that goes with it.
			writer.WriteElementStart("stepValidator");
			writer.WriteIfNotNull("dataProvider", unit.DataProvider);
			writer.WriteIfNotNull("expressionType", unit.ExpressionType);
			writer.WriteIfNotNull("expression", unit.Expression);
			writer.WriteIfNotNull("errorText", unit.ErrorText);
			writer.WriteElementEnd();
		}

		public static void Feed(this ProcessStepDispatcher unit, IChannelWriter writer)
		{
			// A dispatcher carries its condition expression together with the step name and action
			// it leads to.
			writer.WriteElementStart("dispatcher");
			writer.WriteIfNotNull("dataProvider", unit.DataProvider);
			writer.WriteIfNotNull("expressionType", unit.ExpressionType);
			writer.WriteIfNotNull("expression", unit.Expression);
			writer.WriteIfNotNull("stepName", unit.StepName);
			writer.WriteIfNotNull("action", unit.Action);
			writer.WriteElementEnd();
		}
	}
}
