/*
 * Full is an alias for Delete (1); MarkAsDeleted is 0.
 */
namespace update.Crm.Contracts.Services
{
    public enum BulkDeletionType
    {
        MarkAsDeleted = 0,
        Delete = 1,
        Full = Delete,
    }
}
