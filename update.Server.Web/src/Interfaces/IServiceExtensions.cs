/*
 * Reaches the application, session and per-operation service containers and resolves services from
 * a locator. TryGet may yield null, and callers check for that.
 */
using update.Lib.Contracts.Services;

namespace update.Server.Web.Interfaces
{
    interface IServiceExtensions
    {
        IServiceContainer ApplicationCurrent { get; }
        IServiceContainer OperationCurrent { get; }
        IServiceContainer SessionCurrent { get; }

        T Get<T>(IServiceLocator services) where T : class;
        T TryGet<T>(IServiceLocator services) where T : class;
    }
}
