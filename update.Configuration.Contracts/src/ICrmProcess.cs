using System.Collections.Generic;

namespace update.Configuration.Contracts
{
	/// <summary>
	/// Id names one version, while ProcessId is shared by all versions of a process.
	/// </summary>
	public interface ICrmProcess
	{
		/// <summary>
		/// Gets the unique ID of the process's version.
		/// </summary>
		string Id { get; }

		/// <summary>
		/// Gets the ID of the process the version corresponds to.
		/// </summary>
		string ProcessId { get; }

		/// <summary>
		/// Gets the process label.
		/// </summary>
		string Label { get; }

		/// <summary>
		/// Gets the direct process predecessor IDs.
		/// </summary>
		IList<string> ChildIds { get; }

		/// <summary>
		/// Gets a flag whether or not the process is a base process (e.g., 'Companies', 'Delivery').
		/// </summary>
		bool IsBase { get; }
	}
}
