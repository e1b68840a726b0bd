namespace update.Configuration.Lib
{
	/// <summary>
	/// The operation names the unit history records (the same strings UnitHistory.AddCreate and its siblings write).
	/// </summary>
	internal static class UnitModificationMode
	{
		public const string Copy = "Copy";
		public const string Create = "Create";
		public const string Update = "Update";
		public const string Delete = "Delete";
	}
}
