/*
 * Stores a service container under a name in the logical call context and reads it back, so the
 * value flows along the logical call context to code started from that call.
 */
#region Using Directives
using System.Runtime.Remoting.Messaging;
using update.Lib.Contracts.Services;
#endregion
namespace update.Lib.ComponentModel
{
	internal class CallContextServiceContextProvider : IServiceContextProvider
	{
		#region IServiceContextProvider Members

		public IServiceContainer GetServices(string contextName)
		{
			return CallContext.LogicalGetData(contextName) as IServiceContainer;
		}

		public void SetServices(string contextName, IServiceContainer container)
		{
			CallContext.LogicalSetData(contextName, container);
		}

		#endregion
	}
}
