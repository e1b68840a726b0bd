/*
 * Delegate type taking a path and base path, returning a string.
 */
namespace update.Crm.Contracts.Services
{
	public delegate string TestDataSetPathResolver(string path, string basePath);
}
