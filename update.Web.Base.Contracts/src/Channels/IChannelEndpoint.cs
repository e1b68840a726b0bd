/*
 * Describes one invokable channel method: its name, declaring type, target instance, metadata and
 * parameters, with lookup of a single parameter by name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelEndpoint
	{
		string Name { get; }
		Type DeclaredType { get; }
		object Instance { get; }
		IChannelEndpointMetadata Metadata { get; }
        IChannelParameterInfo GetParameterInfo(string parameterName);
		IList<IChannelParameterInfo> Parameters { get; }
        /// <summary>
        /// Invoke takes arguments keyed by parameter name plus the request context, returns the
        /// result and reports through ifFromCache whether it came from cache.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "ChannelEndpoint.Invoke",
            Justification = "I really need out argument and dont want to refactor multiple existing classes.")]
		object Invoke(IDictionary<string, object> parameters, IChannelRequestContext context, out bool ifFromCache);
	}
}
