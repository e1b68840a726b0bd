/*
 * Checks whether a file exists, behind an interface that FileHelper implements.
 */
namespace update.Users.Interfaces
{
	interface IFileHelper
	{
		bool FileExists(string path);
	}
}
