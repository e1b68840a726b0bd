namespace update.Lib.Contracts.Collections
{
	/// <summary>
	/// Looks a value up by name; false when there is none.
	/// </summary>
	public delegate bool NamedValueProvider<T>(string name, out T value);
}
