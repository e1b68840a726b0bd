/*
 * Holds an unchangeable name and an optional default value for one report argument; the
 * one-parameter constructor leaves DefaultValue null, which Report uses when no default attribute
 * is given.
 */
using update.Lib.Contracts.Reporting;

namespace update.Lib.Services.Reporting
{
	/// <summary>
	/// Represents a parameter passed to a report.
	/// </summary>
	internal class ReportArgument :
		IReportArgument
	{
		public ReportArgument(string name)
		{
			Name = name;
		}

		public ReportArgument(string name, object defaultValue)
		{
			Name = name;
			DefaultValue = defaultValue;
		}

		#region IReportArgument Members

		/// <summary>
		/// Gets the name of the partameter.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the default value of the parameter.
		/// </summary>
		public object DefaultValue { get; private set; }

		#endregion
	}
}
