using update.Lib.Contracts;

namespace update.Crm.Contracts.Services
{
    /// <summary>
    /// Creates the commands that read, save, find, delete, send and run queries.
    /// </summary>
    public interface IQueryService : ICommandProvider
    {
    }
}
