/*
 * A link to a record, given by its uid and a link name; IsValid is read-only.
 */
namespace update.Crm.Contracts.Links
{
    public interface IBusinessObjectLink
    {
        RecordUid Uid { get; set; }
        string LinkName { get; set; }
        bool IsValid { get; }
    }
}
