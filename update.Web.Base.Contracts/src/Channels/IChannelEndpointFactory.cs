/*
 * Resolves an endpoint name into an invokable IChannelEndpoint.
 */
namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelEndpointFactory
	{
		IChannelEndpoint CreateEndpoint(string endpoint);
	}
}
