/*
 * Names a channel parameter, its type and optional default value.
 */
using System;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelParameterInfo
	{
		string Name { get; }
		Type Type { get; }
		bool HasDefaultValue { get; }
		object DefaultValue { get; }
	}
}
