namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Options for creating test data records.
	/// </summary>
	public class TestDataSetCreateRecordOptions
	{
		/// <summary>
		/// Gets or sets a flag indicating whether the RecordRights are checked or not.
		/// </summary>
		public bool IgnoreRights { get; set; }
	}
}
