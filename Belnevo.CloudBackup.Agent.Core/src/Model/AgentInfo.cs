/*
 * Holds the XML-serialized connection settings of an agent and turns them into service addresses.
 * Empty or null ServerName, ServerPort and AppName fall back to localhost, 14567 and backups.
 * Equality and hashing use only the service URL, so Token plays no part in them.
 */
using System;
using System.Xml.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [Serializable]
    public class AgentInfo
    {
        [XmlElement]
        public string Token { get; set; }

        [XmlElement]
        public string ServerName { get; set; }

        [XmlElement]
        public string ServerPort { get; set; }

        [XmlElement]
        public string AppName { get; set; }

        public Uri GetServiceUrl()
        {
            var serverName = string.IsNullOrEmpty(ServerName) ? "localhost" : ServerName;
            var serverPort = string.IsNullOrEmpty(ServerPort) ? "14567" : ServerPort;
            var appName = string.IsNullOrEmpty(AppName) ? "backups" : AppName;

            return new Uri(string.Format("http://{0}:{1}/{2}", serverName, serverPort, appName));
        }

        public Uri GetFileServiceUrl()
        {
            var serverName = string.IsNullOrEmpty(ServerName) ? "localhost" : ServerName;
            var serverPort = string.IsNullOrEmpty(ServerPort) ? "14567" : ServerPort;
            var appName = string.IsNullOrEmpty(AppName) ? "backups" : AppName;

            return new Uri(string.Format("http://{0}:{1}/{2}files", serverName, serverPort, appName));
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals( null, obj ) )
            {
                return false;
            }
            if (GetType() != obj.GetType())
            {
                return false;
            }
            var agent = (AgentInfo)obj;
            // Two agents with different tokens but the same server, port and app name compare
            // equal.
            return GetServiceUrl() == agent.GetServiceUrl();
        }

        public override int GetHashCode()
        {
            return GetServiceUrl().GetHashCode();
        }
    }
}
