/*
 * Directory helpers: one creates a directory after creating every missing ancestor from the root
 * down, the other empties a directory but keeps it.
 */
using System;
using System.IO;

namespace update.Lib.Extensions
{
	public static class DirectoryInfoExtensions
	{
		public static void CreateDirectory(this DirectoryInfo directoryInfo)
		{
			if (directoryInfo.Parent != null)
			{
				directoryInfo.Parent.CreateDirectory();
			}

			if (directoryInfo.Exists)
			{
				return;
			}

			// Access errors are swallowed, so the directory can still be missing when the method
			// returns.
			try
			{
				directoryInfo.Create();
			}
			catch (UnauthorizedAccessException)
			{ }
		}
		public static void DeleteContents(this DirectoryInfo directoryInfo)
		{
			foreach (var file in directoryInfo.GetFiles())
			{
				file.Delete();
			}
			foreach (var directory in directoryInfo.GetDirectories())
			{
				directory.Delete(true);
			}
		}
	}
}
