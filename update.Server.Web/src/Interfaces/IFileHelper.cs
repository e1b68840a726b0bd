/*
 * Extracts the file name from a path string.
 */
namespace update.Server.Web.Interfaces
{
	interface IFileHelper
	{
		string GetFileName(string path);
	}
}
