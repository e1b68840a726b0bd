/*
 * Registers the channel types found in an assembly with a service factory.
 */
using System.Reflection;
using update.Lib.Contracts.Services;

namespace update.Server.Web.Interfaces
{
    interface IServiceFactoryExtensions
    {
        void RegisterChannels(IServiceFactory factory, Assembly assembly);
    }
}
