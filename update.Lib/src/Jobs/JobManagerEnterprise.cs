/*
 * Extends the job manager so each job runs on a thread-pool task and, unless it can run in this
 * process, inside a separate server executable. A job runs in process when the queued job carries
 * a job instance, when its description is an InProcJobDescription, or when it is a scheduled
 * description whose type implements IInProcJob. Otherwise the description is cloned, serialized
 * and base64-encoded onto the executable's command line. The object the launcher decodes from the
 * child's output becomes the job result.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Lib.Jobs
{
  public class JobManagerEnterprise : JobManager
  {
    public static bool DebugModeRemoteJobExecution = false;

    public string SessionName { get; set; }

    public string ServiceName { get; set; }

    /// <summary>
    /// Placeholders: {0} is the serialized job, {1} is SessionName and {2} is ServiceName; with
    /// ServiceName "svc" the executor is named "svc.executor".
    /// </summary>
    private readonly string startupArguments = "--execute --name=\"{2}.executor\" --j={0} --s={1}";
    private readonly string processExecutable = "update.Server.exe";
    private readonly string externalProcessResult = "Update.Server.Job.Result=";

    private readonly IServiceLocator _services;


    public JobManagerEnterprise([NotNull] IServiceLocator services) 
      : base(services)
    {
      _services = services;
    }

    protected override void PerformJob(QueuedJob queuedJob)
    {
      // Returns at once; the base processing continues on the thread pool.
      System.Threading.Tasks.Task.Run(() => base.PerformJob(queuedJob));
    }

    protected override void ExecuteJob(QueuedJob queuedJob)
    {
      bool execInProcess = queuedJob.Job != null;

      // determine inproc
      if (queuedJob.JobDescription is ScheduledJobDescription)
      {
        var jobType = (queuedJob.JobDescription as ScheduledJobDescription).JobType;

        if (typeof(IInProcJob).IsAssignableFrom(jobType)) execInProcess = true;
      }
      else if (queuedJob.JobDescription is InProcJobDescription)
      {
        execInProcess = true;
      }

      if (execInProcess)
      {
        base.ExecuteJob(queuedJob);
        return;
      }

      object result = ExecuteJobRemotelly(queuedJob.JobDescription);

      // An exception reported by the child process is rethrown by the launcher, so it leaves this
      // method before Result is set.
      queuedJob.Result = result;
    }

    private object ExecuteJobRemotelly(JobDescription jobDescription)
    {
      var serializer = new NetDataContractSerializer();

      string serializedJob = null;
      using (var stream = new MemoryStream())
      {
        serializer.Serialize(stream, jobDescription.Clone());

        var guiData = new byte[stream.Length];
        stream.Seek(0, SeekOrigin.Begin);
        stream.Read(guiData, 0, (int)stream.Length);

        serializedJob = Convert.ToBase64String(guiData);

        IProcessLauncher processLauncher = _services.Get<IProcessLauncher>();

        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, processExecutable);

        return processLauncher.ExecuteRemoteProcess(path, string.Format(startupArguments, serializedJob, SessionName, this.ServiceName), externalProcessResult);
      }
    }
  }
}
