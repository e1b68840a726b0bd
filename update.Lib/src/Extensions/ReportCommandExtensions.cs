/*
 * Resolves report command arguments by name. The lookup order is the command's own values, then a
 * value supplied by the caller, then the report argument's default, then the command's default
 * values.
 */
using System;
using System.Globalization;
using update.Lib.Contracts.Reporting;

namespace update.Lib.Extensions
{
	public static class ReportCommandExtensions
	{
		public static object GetArgumentValue(this IReportCommand command, string name)
		{
			object value;
			// Fails for an undefined name and also for a name that resolves to null, including a
			// stored null or a null default.
			if (!TryGetArgumentValue<object>(command, name, out value))
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Argument '{0}' is not defined.", name));
			}
			if (value == null)
			{
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "No value was defined for argument '{0}'", name));
			}
			return value;
		}
		public static bool TryGetArgumentValue<T>(this IReportCommand command, string name, out T value)
			where T : class
		{
			return TryGetArgumentValue(command, name, null, out value);
		}

		public static bool TryGetArgumentValue<T>(this IReportCommand command, string name, T reportValue, out T value)
			where T : class
		{
			object instance;
			if (command.ArgumentValues.TryGetValue(name, out instance))
			{
				// A key stored with a null value still counts as found; a value of another type
				// throws InvalidCastException here.
				value = (T)instance;
				return true;
			}
			if (reportValue != null)
			{
				value = reportValue;
				return true;
			}
			IReportArgument reportArgument;
			if (command.Report.Arguments.TryGetValue(name, out reportArgument))
			{
				value = (T)reportArgument.DefaultValue;
				return true;
			}
			if (command.DefaultArgumentValues.TryGetValue(name, out instance))
			{
				value = (T)instance;
				return true;
			}
			value = default(T);
			return false;
		}
	}
}
