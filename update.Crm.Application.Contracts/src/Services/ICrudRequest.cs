/*
 * Common base of the create, read, update and delete requests; each one carries an Alias.
 */
namespace update.Crm.Contracts.Services
{
	public interface ICrudRequest
		{
		string Alias { get; }
		}
}
