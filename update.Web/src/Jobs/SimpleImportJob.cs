/*
 * Runs a data import, or a test import when the options are ImportTestOptions, and keeps
 * per-info-area progress while it runs. Execute hooks ImportHandler into the options, and each
 * import event adds to the counters of the task for its info area, creating the task the first
 * time that area appears. The handler then raises a progress event with the shared task list. When
 * the import returns, all tasks are marked Completed and the channel result is returned.
 */
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts;
using update.Lib.Contracts.Jobs;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Lib.Jobs;
using update.Web.Channels;
using Task = update.Lib.Contracts.Jobs.Task;

namespace update.Web.Jobs
{
    public class SimpleImportJob : JobBase
    {
        readonly ImportOptions _options;
        readonly IServiceLocator _services;
        readonly IList<Task> _tasks;

        public SimpleImportJob(IServiceLocator services, ImportOptions options)
        {
            _services = services;
            _options = options;
            _tasks = new List<Task>();
        }

        public override object Execute()
        {
            // The caller's options object is changed here: the handler is attached, and a protocol
            // is requested only for real imports.
            _options.Handler = ImportHandler;
            _options.CreateProtocol = !(_options is ImportTestOptions);

            // Clearing lets the same job run again without counts left over from the previous run.
            _tasks.Clear();

            IImportService imports = _services.Get<IImportService>();

            object result;
            if (_options is ImportTestOptions)
            {
                result = ImportChannel.CreateResult(imports.ImportTest(_options as ImportTestOptions, true), _services.Get<IErrorMessagesService>());
            }
            else
            {
                result = ImportChannel.CreateResult(imports.Import(_options, true), _services.Get<ICrmBaseSession>().DatabaseSchema);
            }

            // Uses the same lock as ImportHandler, so marking tasks complete does not interleave
            // with a handler update.
            lock (_tasks)
            {
                foreach (var t in _tasks)
                {
                    t.Status = TaskStatus.Completed;
                }
            }

            return result;
        }

        void ImportHandler(object sender, ImportEventArgs args)
        {
            string infoAreaId = SchemaTools.ToInfoAreaId(args.InfoAreaIndex);
            lock (_tasks)
            {
                // Tasks are matched by info area ID, so each area has one task, which stays
                // Incomplete until Execute finishes.
                var task = _tasks.FirstOrDefault(t => t.Name == infoAreaId);
                if (task == null)
                {
                    task = new Task { Name = infoAreaId, Status = TaskStatus.Incomplete, Data = new ImportChannel.TaskData() };
                    _tasks.Add(task);
                }

                var taskData = (ImportChannel.TaskData)task.Data;
                // State is a set of flags, so one event can raise several counters; for example,
                // an event with both New and Similar set increments both.
                if ((args.State & ImportEventArgs.ImportAction.New) != 0) taskData.New++;
                if ((args.State & ImportEventArgs.ImportAction.Updated) != 0) taskData.Updated++;
                if ((args.State & ImportEventArgs.ImportAction.Deleted) != 0) taskData.Deleted++;
                if ((args.State & ImportEventArgs.ImportAction.Matchups) != 0) taskData.Matchup++;
                if ((args.State & ImportEventArgs.ImportAction.Similar) != 0) taskData.Similar++;
                if ((args.State & ImportEventArgs.ImportAction.False) != 0) taskData.False++;
            }

            // Progress is reported outside the lock, and Tasks hands over the live list. For test
            // runs, percent is tasks * 100 / MaxRows, e.g. 3 areas with MaxRows 10 gives 30. A
            // MaxRows of 0 reports 0. Real imports always report 0.
            OnProgressChange(new ProgressEventArgs
                {
                    PercentComplete = _options is ImportTestOptions && (_options as ImportTestOptions).MaxRows != 0 ? _tasks.Count*100/(_options as ImportTestOptions).MaxRows : 0,
                    Tasks = _tasks
                });
        }
    }
}
