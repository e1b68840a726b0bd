namespace update.Crm.Contracts.Schema
{
	using System.Collections.Generic;

	/// <summary>
	/// The fields for which triggers are defined / will run if data is updated.
	/// </summary>
	public class TriggerFields
	{
		/// <summary>
		/// Fields that have triggers.
		/// </summary>
		public IList<TriggerFieldSchema> Fields { get; set; }
	}
}
