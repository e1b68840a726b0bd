/*
 * Credentials and URI for reaching the CRM web application.
 */
namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface ICrmWebConnectionConfiguration
    {
        string Password { get; }
        string Username { get; }
        string Uri { get; }
    }
}
