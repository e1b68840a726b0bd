/*
 * Registers channel types under names and creates instances through a service locator, raising
 * events before and after creation.
 */
using System;
using update.Lib.Contracts.Services;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelFactory
	{
		void RegisterChannel(string channelName, Type channelType);
		object CreateInstance(IServiceLocator services, string channelName);
		event EventHandler<CreateChannelInstanceEventArgs> CreatingInstance;
		event EventHandler<CreateChannelInstanceEventArgs> CreatedInstance;
	}
}
