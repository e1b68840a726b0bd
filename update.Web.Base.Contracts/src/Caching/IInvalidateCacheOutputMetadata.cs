/*
 * Names a channel type and method whose cached output is invalidated.
 */
using System;

namespace update.Web.Base.Contracts.Caching
{
	public interface IInvalidateCacheOutputMetadata
	{
		string MethodName { get; set; }
		Type ChannelType { get; set; }
	}
}
