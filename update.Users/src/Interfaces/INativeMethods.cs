/*
 * Wraps two console calls: getting the console window handle and freeing the console.
 */
using System;

namespace update.Users.Interfaces
{
	interface INativeMethods
	{
		IntPtr GetConsoleWindow();
		bool FreeConsole();
	}
}
