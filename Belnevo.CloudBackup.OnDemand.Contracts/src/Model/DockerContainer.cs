/*
 * Plain holder for a container's id, status and name strings, without data contract attributes,
 * unlike the other models.
 */
namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    public class DockerContainer
    {
        public string Id
        {
            get;
            set;
        }

        public string Status
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }
    }
}
