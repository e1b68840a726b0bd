/*
 * Turns an endpoint name into a ChannelEndpoint: the name is split at its last dot, the channel
 * factory of the innermost service scope creates the channel instance, and reflection picks the
 * method that the endpoint wraps together with that instance.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels
{
	/// <summary>
	/// Resolves "XChannel.Method" to an endpoint over a new instance of the channel registered as
	/// "Channel/XChannel"; the text after the last dot names the public method, or a non-public one
	/// marked [ChannelMethod], matched without regard to case.
	/// </summary>
	[Export(typeof(IChannelEndpointFactory), Scope = "update/Application/Web")]
	public class ChannelEndpointFactory : IChannelEndpointFactory
	{
		public IChannelEndpoint CreateEndpoint(string endpoint)
		{
			var index = endpoint == null ? -1 : endpoint.LastIndexOf('.');
			// Rejects null, names with no dot (-1) and a leading dot (0); "A.B.Get" gives channel
			// "A.B" and method "Get", while "A." leaves an empty method name that fails the lookup
			// below.
			if (index <= 0)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to create channel endpoint '{0}'! Expected the form 'Channel.Method'.", endpoint), "endpoint");

			var channelName = endpoint.Substring(0, index);
			var methodName = endpoint.Substring(index + 1);
			// The operation scope wins over the session, and the session over the application.
			IServiceLocator services = Operation.Current ?? Session.Current ?? Application.Current;
			var channel = services.Get<IChannelFactory>().CreateInstance(services, channelName);

			var methods = channel.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => (m.IsPublic || m.IsDefined(typeof(ChannelMethodAttribute), true)) && !m.IsSpecialName && !m.IsStatic && m.DeclaringType != typeof(object) && string.Equals(m.Name, methodName, StringComparison.OrdinalIgnoreCase))
				.ToList();
			// An exact-case match is preferred; otherwise the first case-insensitive match is
			// used, so "getitems" still finds GetItems.
			var method = methods.FirstOrDefault(m => string.Equals(m.Name, methodName, StringComparison.Ordinal)) ?? methods.FirstOrDefault();
			if (method == null)
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to create channel endpoint '{0}'! Channel '{1}' has no method '{2}'.", endpoint, channelName, methodName), "endpoint");

			return new ChannelEndpoint(endpoint, channel, method);
		}
	}
}
