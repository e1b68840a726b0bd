/*
 * Rep search options that add an optional type mask and row paging to the base include flags.
 */
namespace update.Crm.Contracts.Services
{
	public class FindRepsOptions : ReadRepOptionsBase
	{
		public FindRepsOptions()
		{
			MaxRows = 1073741823;
		}

		/// <summary>
		/// Copies only the two include flags, so QueryStatement is not carried over and MaxRows
		/// keeps the value set by this().
		/// </summary>
		public FindRepsOptions(ReadRepOptionsBase options)
			: this()
		{
			IncludeInactive = options.IncludeInactive;
			IncludeInternal = options.IncludeInternal;
		}

		public FindRepTypes? RepTypes { get; set; }

		public int MaxRows { get; set; }
		public int SkipRows { get; set; }
	}
}
