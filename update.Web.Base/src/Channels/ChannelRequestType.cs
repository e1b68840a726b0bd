/*
 * Lists channel request kinds, with None as the default zero value.
 */
namespace update.Web.Base.Channels
{
	enum ChannelRequestType
	{
		None,
		ChannelRpc,
	}
}
