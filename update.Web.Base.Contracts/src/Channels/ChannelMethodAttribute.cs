/*
 * Attaches endpoint access settings (anonymous access, asserted role, tag and HTTP method
 * protection) to a channel method via IChannelEndpointMetadata.
 */
using System;

namespace update.Web.Base.Contracts.Channels
{
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ChannelMethodAttribute : Attribute, IChannelEndpointMetadata
	{
		#region IChannelEndpointMetadata Members

		public bool AllowAnonymousAccess { get; set; }
		public string AssertRole { get; set; }
		public string Tag { get; set; }
		public HttpMethodProtectionOptions HttpMethodProtection { get; set; }

		#endregion
	}
}
