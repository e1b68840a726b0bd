namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// The result of one create, read, update or delete request.
	/// </summary>
	public interface ICrudResult
		{
		}
}
