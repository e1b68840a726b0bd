using System.CodeDom.Compiler;
using update.Web.Base;
using update.Web.Base.Contracts.Channels;
using update.Web.Services;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Services;
using update.Web.Contracts;

namespace update.Web.Channels
{
	[Channel]
    public sealed class NavigationChannel : Channel
    {
        [ChannelMethod]
        public NavigationCheck CheckBlackWhiteList(string url)
        {
            return Services.Get<IWebApplication>().CheckNavigationToUrl(url);
        }

        [ChannelMethod]
        public NavigationUrl BuildUrl(RedirectUrlBuilderOptions options)
        {
            var builder = new RedirectUrlBuilder(Services) { Options = options };
            return new NavigationUrl() { Url = builder.Execute() };
        }

        [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
        public class NavigationUrl
        {
            public string Url;
        }
    }
}
