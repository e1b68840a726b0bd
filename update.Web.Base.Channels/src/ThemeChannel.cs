/*
 * Serves the current web theme's color table as a dictionary that maps each color name to its
 * value.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Css;
namespace update.Web.Base.Channels
{
	[Channel]
	class ThemeChannel : ChannelBase, IAllowAnonymousAccess
	{
		[ChannelMethod]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		public IDictionary<string, string> GetColors()
		{
			// If there is no service container, the theme name falls back to "update". When color
			// keys are duplicated, the last value seen is kept.
			return (CssTools.GetColorTable( this.Services == null ? "update" : this.Services.Get<IWebTheme>().Name ).ToDictionaryLastKeyWins( p => p.Key, p => p.Value ));
		}
	}
}
