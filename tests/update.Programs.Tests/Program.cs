using System;
using System.Diagnostics;
using System.IO;

// The programs share Mono's key pair and certificate stores: run them one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace update.Programs.Tests
{
    /// <summary>
    /// Starts one of the programs with Mono, as a user would, and returns its exit code and output.
    /// </summary>
    static class Program
    {
        public static (int ExitCode, string Output) Run(string exe, params string[] arguments)
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
            var start = new ProcessStartInfo("mono", "\"" + path + "\" " + string.Join(" ", Array.ConvertAll(arguments, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (process.ExitCode, output + error.Result);
            }
        }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "update.Programs.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
