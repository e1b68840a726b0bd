/*
 * Access and HTTP method rules for an endpoint; only AllowAnonymousAccess is read-only here.
 */
namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelEndpointMetadata
	{
		bool AllowAnonymousAccess { get; }
		string AssertRole { get; set; }
		string Tag { get; set; }
		HttpMethodProtectionOptions HttpMethodProtection { get; set; }
	}
}
