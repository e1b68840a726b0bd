/*
 * Exposes, as RepFieldId, the id of a field of the implementing info area.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IAssignedToRep
    {
        int RepFieldId { get; }
    }
}
