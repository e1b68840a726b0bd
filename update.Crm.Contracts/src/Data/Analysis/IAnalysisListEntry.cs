using System;

namespace update.Crm.Contracts.Data.Analysis
{
	/// <summary>
	/// Describes a serializable entry in an analysis list.
	/// </summary>
	public interface IAnalysisListEntry
	{
		#region Properties
		
		/// <summary>
		/// Gets or sets the name of the analysis.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the creation time of the analysis.
		/// </summary>
		DateTime CreationTime { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the analysis is private/public.
		/// </summary>
		bool Private { get; set; }

		/// <summary>
		/// Gets or sets the time of the last write access.
		/// </summary>
		DateTime LastWriteTime { get; set; }

		/// <summary>
		/// Gets or sets the unique identifier of the user to which the analysis belongs.
		/// </summary>
		string User { get; set; }

		/// <summary>
		/// Gets or sets options affecting analysis executions.
		/// </summary>
		int Options { get; set; }

		/// <summary>
		/// Gets or sets the description of the analysis.
		/// </summary>
		string Description { get; set; }

		/// <summary>
		/// Gets or set the list of user to which the analysis was shared.
		/// </summary>
		string SharedWith { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the analysis is read only.
		/// </summary>
		bool IsReadOnly { get; set; }

		/// <summary>
		/// Gets or sets the unique identifiers of all info areas that are used
		/// within this analysis.
		/// </summary>
		string UsedInfoAreaIds { get; set; }

		/// <summary>
		/// Gets or sets the unique identifiers of all fields that are used
		/// within this analysis.
		/// </summary>
		string UsedFieldIds { get; set; }

		/// <summary>
		/// SharedWith keeps its users in a single string, just as UsedInfoAreaIds and UsedFieldIds
		/// keep their identifiers. SharedToAll is a separate boolean flag, so code that checks
		/// sharing must read both members. Options is a plain int whose meaning is not checked by
		/// this type.
		/// </summary>
		bool SharedToAll { get; set; }

		#endregion Properties
	}
}
