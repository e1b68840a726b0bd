/*
 * Persists agent Settings in clientsettings.xml under the shared settings folder, using the same
 * serialize-to-memory-then-write pattern as the scheduler manager, and pushes each saved Settings
 * to the agents manager through ChangeSettings. Its static lock is separate from the scheduler
 * manager's, since each guards its own file.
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
    /// Class for interaction with Agent settings.
    /// </summary>
    internal class ClientSettingsManager : ManagerBase, IClientSettingsManager
    {
        public ClientSettingsManager(IBackupAgentsManager agentsManager)
        {
            this.agentsManager = agentsManager;
        }

        private static readonly object filesLock = new object();
        private readonly IBackupAgentsManager agentsManager;

        private static string SettingsFilePath
        {
            get { return Path.Combine(SettingsFolder, "clientsettings.xml"); }
        }

        public Settings LoadSettings()
        {
            var settingsFile = SettingsFilePath;

            Settings clientSettings;
            if (File.Exists(settingsFile))
            {
                lock (filesLock)
                {
                    using (var reader = new StreamReader(settingsFile, Encoding.UTF8))
                    {
                        var serializer = new XmlSerializer(typeof(Settings));
                        clientSettings = (Settings)serializer.Deserialize(reader);
                    }
                }
            }
            else
            {
                // When there is no file, a default-constructed Settings is returned and is not
                // written to disk.
                clientSettings = new Settings();
            }

            return clientSettings;
        }

        public void SaveSettings(Settings clientSettings)
        {
            lock (filesLock)
            {
                // Buffering in memory means a serialization exception is thrown before
                // File.WriteAllBytes runs, which keeps the previous file intact.
                using (var ms = new MemoryStream())
                {
                    using (var xw = XmlWriter.Create(ms, XmlWriterSettings))
                    {
                        var serializer = new XmlSerializer(typeof(Settings));
                        serializer.Serialize(xw, clientSettings);
                    }
                    // The XmlWriter was disposed by the inner using, so its buffered output is
                    // already in the stream.
                    File.WriteAllBytes(SettingsFilePath, ms.ToArray());
                }
            }

            // This is called after the lock is released. If it throws, the file stays saved and
            // the error is rethrown as InvalidOperationException with the original as
            // InnerException.
            try
            {
                this.agentsManager.ChangeSettings(clientSettings);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Please check that backuping service is available and make sure that connection settings is correct.", ex);
            }
        }
    }
}
