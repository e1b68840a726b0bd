/*
 * Hook given the method and arguments before a channel invocation.
 */
using System.Collections.Generic;
using System.Reflection;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelPreInvoke
	{
		void PreInvoke(MethodInfo method, IDictionary<string, object> parameters);
	}
}
