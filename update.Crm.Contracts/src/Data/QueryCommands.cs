using System;

namespace update.Crm.Contracts.Data
{
	/// <summary>
	/// Provides various information about query commands.
	/// </summary>
	public static class QueryCommands
	{
		/// <summary>
		/// The maximum number of rows that shall be fetched.
		/// </summary>
		public const int MaxMaxRows = Int32.MaxValue / 2;
	}
}
