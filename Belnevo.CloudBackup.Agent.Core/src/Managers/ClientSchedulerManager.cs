/*
 * Persists scheduler tasks as an indented UTF-8 XML array in scheduler.xml under the shared
 * settings folder, and forwards each saved array to the agents manager. A static lock, shared by
 * all instances, covers the file read and the file write. Saving writes the file first and
 * notifies second, so a failed notify leaves the new file in place.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Belnevo.CloudBackup.Agent.Core.Interfaces;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Managers
{
    /// <summary>
    /// Class for interaction with Agent scheduler tasks.
    /// </summary>
    internal class ClientSchedulerManager : ManagerBase, IClientSchedulerManager
    {
        public ClientSchedulerManager(IBackupAgentsManager agentsManager)
        {
            this.agentsManager = agentsManager;
        }

        private static readonly object filesLock = new object();
        private readonly IBackupAgentsManager agentsManager;

        private static string SchedulerFilePath
        {
            get { return Path.Combine(SettingsFolder, "scheduler.xml"); }
        }

        public SchedulerTask[] ReadSchedulerTasks()
        {
            var path = SchedulerFilePath;
            // A missing file yields an empty array, not null.
            var result = new SchedulerTask[] { };

            if (File.Exists(path))
            {
                lock (filesLock)
                {
                    using (var reader = new StreamReader(path, Encoding.UTF8))
                    {
                        var serializer = new XmlSerializer(typeof(SchedulerTask[]));
                        result = (SchedulerTask[])serializer.Deserialize(reader);
                    }
                }
            }

            return result;
        }

        public void SaveSchedulerTasks(SchedulerTask[] tasks)
        {
            // The lock is static and covers this class's reads and writes.
            lock (filesLock)
            {
                // Serializing into memory first means an exception from the serializer escapes
                // before File.WriteAllBytes runs, so the existing file is left untouched.
                using (var ms = new MemoryStream())
                {
                    using (var xw = XmlWriter.Create(ms, XmlWriterSettings))
                    {
                        var serializer = new XmlSerializer(typeof(SchedulerTask[]));
                        serializer.Serialize(xw, tasks);
                    }
                    // The inner using has already disposed the XmlWriter, which flushes its output
                    // into the stream before ToArray.
                    File.WriteAllBytes(SchedulerFilePath, ms.ToArray());
                }
            }

            // This runs outside the lock. Any exception, including one from a null agentsManager,
            // is wrapped with the original as InnerException.
            try
            {
                this.agentsManager.UpdateScheduler(tasks);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Please check that backuping service is available and make sure that connection settings is correct.", ex);
            }
        }
    }
}
