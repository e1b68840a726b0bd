using System;
using System.Runtime.InteropServices;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	/// <summary>
	/// Console calls of kernel32. Where there is no Windows console (other platforms) they do
	/// nothing: no console window is found and none is freed.
	/// </summary>
	class NativeMethods : INativeMethods
	{
		private static readonly bool _isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

		public IntPtr GetConsoleWindow()
		{
			return _isWindows ? Kernel32GetConsoleWindow() : IntPtr.Zero;
		}

		public bool FreeConsole()
		{
			return _isWindows && Kernel32FreeConsole();
		}

		[DllImport("kernel32.dll", EntryPoint = "GetConsoleWindow")]
		private static extern IntPtr Kernel32GetConsoleWindow();

		[DllImport("kernel32.dll", EntryPoint = "FreeConsole", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool Kernel32FreeConsole();
	}
}
