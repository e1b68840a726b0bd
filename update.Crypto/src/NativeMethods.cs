using System;
using System.Runtime.InteropServices;


namespace update.Crypto
{
    /// <summary>
    /// Console calls of kernel32. Where there is no Windows console (other platforms) they do
    /// nothing: no console window is found and none is freed.
    /// </summary>
    internal static class NativeMethods
    {
        private static readonly bool _isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;

        public static IntPtr GetConsoleWindow()
        {
            return _isWindows ? Kernel32GetConsoleWindow() : IntPtr.Zero;
        }

        public static bool FreeConsole()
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
