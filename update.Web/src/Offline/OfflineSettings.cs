/*
 * Holds the offline settings shared by client and server. The constructor sets defaults and then,
 * when given a node, overrides each one from a child element of the same name. Create reads
 * offline.xml through the settings manager and uses the defaults alone when no settings come back.
 * After loading, both path values are expanded for environment variables.
 */
using update.Lib.Settings;
using update.Lib.Xml;
using System;
using System.Xml;

namespace update.Web.Offline
{
    public class OfflineSettings : update.Web.Contracts.Offline.IOfflineSettings
    {
        public const string OfflineSettingsFileName = "offline.xml";

        public OfflineSettings(XmlNode node)
        {        
            // These defaults remain when node is null or an element is missing, since Load passes
            // each current value as its fallback.
            CommunicationExecutablePath = "mmco.exe";
            CommunicationPath = "system";
            DeleteCommunicationFilesAfterTransfer = true;
            RunCommunication = true;
            TestingStationNumber = -1;
            ThisMachinesRole = update.Web.Contracts.Offline.MachineRole.Client;
            
            if (node != null)
            {
                Load(node);
            }
        }
        /// <summary>
        /// Protected setters let subclasses overwrite the two path values.
        /// </summary>
        public string CommunicationPath { get; protected set; }
        public string CommunicationExecutablePath { get; protected set; }
        public bool RunCommunication { get; private set; }
        public bool DeleteCommunicationFilesAfterTransfer { get; private set; }
        public int TestingStationNumber { get; private set; }
        public update.Web.Contracts.Offline.MachineRole ThisMachinesRole { get; private set; }

        public static OfflineSettings Create()
        {
            XmlSettings xmlSettings = XmlFileSettingsManager.TryGetSettings(OfflineSettingsFileName);
            if (xmlSettings != null)
            {
                return new OfflineSettings(xmlSettings.XmlRootNode);
            }
            return new OfflineSettings(null);
        }

        private void Load(XmlNode node)
        {
            TestingStationNumber = node.GetElementAs<int>("TestingStationNumber", TestingStationNumber);
            // Unlike the other reads, the fallback here is the literal Client rather than the
            // current value, though both are Client at this point.
            ThisMachinesRole = node.GetElementAs<update.Web.Contracts.Offline.MachineRole>("ThisMachinesRole", update.Web.Contracts.Offline.MachineRole.Client);
            CommunicationPath = node.GetElementText("CommunicationPath", CommunicationPath);
            CommunicationExecutablePath = node.GetElementText("CommunicationExecutablePath", CommunicationExecutablePath);
            RunCommunication = node.GetElementAs<bool>("RunCommunication", RunCommunication);
            DeleteCommunicationFilesAfterTransfer = node.GetElementAs<bool>("DeleteCommunicationFilesAfterTransfer", DeleteCommunicationFilesAfterTransfer);

            // Expansion runs after reading, so defaults and configured values both pass through
            // it; for example, '%TEMP%\com' becomes the full temp path.
            CommunicationPath = Environment.ExpandEnvironmentVariables(CommunicationPath);
            CommunicationExecutablePath = Environment.ExpandEnvironmentVariables(CommunicationExecutablePath);                
        }          
    }
}
