using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Contracts;
using update.Configuration.Exceptions;
using update.Configuration.Extensions;
using update.Configuration.Contracts.Services;
using update.Configuration.Web.Channels.Feed;

namespace update.Configuration.Web.Extensions
{
	/// <summary>
	/// Selects which form feed is produced: the one for viewing or the one for designing.
	/// </summary>
	public enum FormFeedTarget
	{
		View,
		Design,
		// The designer's own page shows the form as stored, without a configuration to resolve
		// texts.
		Browser = Design
	}
}
