/*
 * Exposes the id of a related external-key info area as a string.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IExternalKeyInfoArea
    {
        string ExternalKeyInfoAreaId { get; }
    }
}
