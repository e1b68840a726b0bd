// Stand-in for the OWIN application builder interface (package Owin), which no registry serves here:
// only what update.Web's Startup and the SignalR stand-in use. No OWIN host runs it.
using System.Collections.Generic;

namespace Owin
{
	public interface IAppBuilder
	{
		IDictionary<string, object> Properties { get; }
	}
}
