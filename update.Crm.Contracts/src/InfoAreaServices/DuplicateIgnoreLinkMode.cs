/*
 * Link handling choice used by IDuplicateCommand.IgnoreLinkMode: none, all, or custom.
 */
namespace update.Crm.Contracts.InfoAreaServices
{
    public enum DuplicateIgnoreLinkMode
    {
        None,
        All,
        Custom
    }
}
