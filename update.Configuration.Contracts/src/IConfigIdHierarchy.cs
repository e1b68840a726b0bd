namespace update.Configuration.Contracts
{
	/// <summary>
	/// Parent is null at the root, which ends any upward walk.
	/// </summary>
	public interface IConfigIdHierarchy : IConfigId
	{
		/// <summary>
		/// The parent configuration. May be <c>null</c>.
		/// </summary>
		IConfigIdHierarchy Parent { get; }
	}
}
