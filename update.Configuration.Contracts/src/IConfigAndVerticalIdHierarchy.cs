namespace update.Configuration.Contracts
{
	/// <summary>
	/// Redeclares ConfigId and narrows Parent so that walking up stays within this type.
	/// </summary>
	public interface IConfigAndVerticalIdHierarchy : IConfigAndVerticalId, IConfigIdHierarchy
	{
		new int ConfigId { get; }

		/// <summary>
		/// The parent configuration. May be <c>null</c>.
		/// </summary>
		new IConfigAndVerticalIdHierarchy Parent { get; }
	}
}
