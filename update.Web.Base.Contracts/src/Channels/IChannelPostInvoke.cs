/*
 * Hook given the method and arguments after a channel invocation.
 */
using System.Collections.Generic;
using System.Reflection;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelPostInvoke
	{
		void PostInvoke(MethodInfo method, IDictionary<string, object> parameters);
	}
}
