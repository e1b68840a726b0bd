/*
 * Starts an executable without a window, waits for it to exit and pulls its result out of standard
 * error. The first line starting with the given prefix is base64-decoded and deserialized. Started
 * processes are tracked so Dispose can kill any still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;

using update.Lib.Contracts;

namespace update.Lib.Jobs
{
  [Export(typeof(IProcessLauncher), Scope = "update/Application")]
  public class ProcessLauncher : IProcessLauncher, IDisposable
  {
    private List<Process> _runningProcesses = new List<Process>();

    public object ExecuteRemoteProcess(string processPath, string arguments, string resultPrefix)
    {
      using (var extProcess = new Process())
      {
        lock (_runningProcesses) _runningProcesses.Add(extProcess);
        try
        {
          extProcess.StartInfo.ErrorDialog = false;

          extProcess.StartInfo = new ProcessStartInfo(processPath, arguments);
          extProcess.StartInfo.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
          extProcess.StartInfo.CreateNoWindow = true;
          extProcess.StartInfo.UseShellExecute = false;
          extProcess.StartInfo.RedirectStandardError = true;

          extProcess.Start();

          // Reads all of stderr before waiting, so a child that fills the pipe cannot block on its
          // write while this waits for exit.
          string error = extProcess.StandardError.ReadToEnd();

          extProcess.WaitForExit();

          var lines = error.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
          foreach (string line in lines)
          {
            if (line.StartsWith(resultPrefix))
            {
              string data = line.Remove(0, resultPrefix.Length).Trim();

              var serializer = new NetDataContractSerializer();

              using (var stream = new MemoryStream(Convert.FromBase64String(data)))
              {
                var result = serializer.Deserialize(stream);

                // A failure serialized by the child surfaces here as an exception in the caller.
                if (result is Exception) throw (result as Exception);

                return result;
              }
            }
          }
        }
        finally
        {
          lock (_runningProcesses) _runningProcesses.Remove(extProcess);
        }
      }

      // Reached when no stderr line carries the prefix.
      return null;
    }

    public void Dispose()
    {
      lock (_runningProcesses)
      {
        foreach (var process in _runningProcesses)
        {
          try
          {
            process.Refresh();
            // Refresh updates HasExited; errors from processes that ended or cannot be killed are
            // swallowed so the remaining ones are still tried.
            if (!process.HasExited) process.Kill();
          }
          catch
          { }
        }
      }
    }
  }
}
