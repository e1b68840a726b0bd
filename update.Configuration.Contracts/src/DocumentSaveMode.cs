namespace update.Configuration.Contracts
{
	/// <summary>
	/// LinkUsingField is 2 to match the Delphi constant; keep the numbers fixed.
	/// </summary>
	public enum DocumentSaveMode
	{
		None = 0,
		Link = 1,
		/// <summary>
		/// Compatible with
		/// CHK_FQueryLinkMode_UNC in delphi
		/// </summary>
		LinkUsingField = 2,
		DoNotSave = 3,
	}
}
