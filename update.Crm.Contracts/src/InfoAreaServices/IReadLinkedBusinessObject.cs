/*
 * One linked read: the link name to follow and the output fields to fetch.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IReadLinkedBusinessObject
    {
        string LinkName { get; set; }
        IOutputFieldsCollection OutputFields { get; set; }
    }
}
