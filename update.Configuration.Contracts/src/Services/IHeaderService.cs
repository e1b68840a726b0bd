namespace update.Configuration.Contracts.Services
{
	/// <summary>
	/// Headers are addressed by group name plus header name.
	/// </summary>
	public interface IHeaderService: IUnitService<Header>
	{
		///<summary>
		///Gets a header by its "fully qualified name", which consists of the header group name and the header name (e.g. "Document/Number")
		///</summary>
		///<param name="fullHeaderName">The "fully qualified name" of a header, which consists of the header group name and the header name, separated by a "/" (e.g. "Document/Number").</param>
		Header GetHeaderByFullName(string fullHeaderName, UnitLookupOptions scope);
		///<summary>
		///Checks, if a unit or its default unit exists
		///</summary>
		bool HasUnitOrDefaultUnit(string headerGroupName, string headerName, UnitLookupOptions scope);
	}
}
