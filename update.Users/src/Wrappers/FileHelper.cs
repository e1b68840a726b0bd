/*
 * Answers existence through File.Exists, which returns false rather than throwing for null or
 * invalid paths.
 */
using System.IO;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	class FileHelper : IFileHelper
	{
		public bool FileExists(string path)
		{
			return File.Exists(path);
		}
	}
}
