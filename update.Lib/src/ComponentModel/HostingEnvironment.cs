/*
 * Keeps at most one process-wide IHostingEnvironment in Current, creating it on demand and
 * clearing it on disposal. Creation and disposal run under a lock on the HostingEnvironment type.
 * A Disposed handler also clears Current when the environment is disposed some other way. Startup
 * failures pass through BuildSetupError, which can turn them into a SetupException listing setup
 * problems.
 */
namespace update.Lib.ComponentModel
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Contracts;
  using Contracts.Hosting;
  using Contracts.Services;
  using Contracts.Setup;
  using Logging;
  using Setup;

  public static class HostingEnvironment
  {
    public static IHostingEnvironment Current { get; private set; }

    public static IHostingEnvironment Create()
    {
      return Create(delegate { return new DefaultHostingEnvironment(); });
    }

    public static IHostingEnvironment Create(string name)
    {
      return Create(delegate { return new DefaultHostingEnvironment { Name = name }; });
    }

    public static IHostingEnvironment Create(Func<IHostingEnvironment> creator)
    {
      lock (typeof(HostingEnvironment)) {
        // If an environment already exists, it is returned and the creator never runs, so a name
        // passed to Create(string) is then ignored.
        IHostingEnvironment environment = Current;
        if (environment != null) {
          return environment;
        }
        try {
          environment = creator();
        }
        catch(Exception error) {
          throw BuildSetupError(error);
        }
        try {
          // The handler is attached before Current is set, so that if disposing raises Disposed
          // during Init or in the catch below, Current is reset.
          environment.Disposed += OnDisposed;
          Current = environment;
          if (!environment.IsInitialized) {
            (environment as IInitable)?.Init(null);
          }
          Assumes.IsTrue(environment.IsInitialized);
        } catch(Exception error) {
          environment.Dispose();
          throw BuildSetupError(error);
        }
        return environment;
      }
    }

    public static void Dispose()
    {
      lock (typeof(HostingEnvironment)) {
        IHostingEnvironment environment = Current;
        if (environment == null) {
          return;
        }
        environment.Dispose();
        Current = null;
      }
    }

    /// <summary>This is a safe-guard in case someone disposes the environment not via the Dispose method.</summary>
    private static void OnDisposed(object sender, EventArgs e)
    {
      IHostingEnvironment environment = (IHostingEnvironment) sender;
      environment.Disposed -= OnDisposed;
      lock(typeof (HostingEnvironment))
      {
        // Compares against the environment that raised the event, so disposing an old environment
        // never clears a newer one.
        if (Current == environment) {
          Current = null;
        }
      }
    }

    private static Exception BuildSetupError(Exception error)
    {
      try {
        IList<SetupIssue> issues = SetupValidator.Validate(AppDomain.CurrentDomain.BaseDirectory);
        // Looks for issues that are not Debug and rank at or below Error in the Severity order,
        // and puts the issues drawn from the error itself first. Without such an issue the
        // original error is returned unchanged. A failure of the validation itself is logged and
        // also falls back to the original error.
        if (issues.Any(i => i.Severity != Severity.Debug && i.Severity <= Severity.Error)) {
          issues = SetupValidator.ToSetupIssues(error).Concat(issues).ToList();
          return new SetupException("The hosting environment failed to start! Check your setup and settings.", issues, error);
        }
      } catch (SetupException) {
        throw;
      } catch (Exception failure) {
        Log.Current.Error(LogFacilities.Default, "Error occured while executing method 'BuildSetupError'", failure);
      }
      return error;
    }
  }
}
