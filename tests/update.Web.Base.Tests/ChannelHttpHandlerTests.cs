using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Routing;
using System.Web.Script.Serialization;
using System.Xml;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;
using update.Web.Base.Channels;
using Xunit;

namespace update.Web.Base.Tests
{
    public class ChannelHttpHandlerTests
    {
        private const string Json = "application/json";

        private static object Parse(string text) => new JavaScriptSerializer().DeserializeObject(text);

        private static Dictionary<string, object> Error(string text) => (Dictionary<string, object>)((Dictionary<string, object>)Parse(text))["error"];

        [Fact]
        public void TypesChannelListsChannelsAndMethodsAndThemeChannelAnswersWithTheCurrentTheme()
        {
            using (var host = new WebHost())
            {
                Assert.Equal(new object[] { "GraphChannel", "ThemeChannel", "TypesChannel" }, (object[])Parse(host.Send("GET", "/api/types/get-channels")));

                var metadata = (Dictionary<string, object>)Parse(host.Send("GET", "/api/types/get-channel-metadata?channelName=TypesChannel"));
                var methods = ((object[])metadata["methods"]).Cast<Dictionary<string, object>>().ToDictionary(m => (string)m["name"]);
                Assert.Equal(new[] { "GetChannelMetadata", "GetChannels", "GetReflectionScripts", "GetTypes" }, methods.Keys.OrderBy(k => k));
                // The writer is supplied by the handler and is not part of the published signature.
                Assert.Equal(new object[] { "options" }, ((object[])methods["GetTypes"]["parameters"]).Cast<Dictionary<string, object>>().Select(p => p["name"]));

                Assert.Equal("#336699", ((Dictionary<string, object>)Parse(host.Send("GET", "/api/theme/get-colors")))["!u8-color-main"]);
                Assert.True(Session.Current.Get<IWebTheme>().TrySet("blue"));
                var colors = (Dictionary<string, object>)Parse(host.Send("POST", "/api/theme/get-colors", Json, "{}"));
                Assert.Equal(new Dictionary<string, object> { { "!u8-color-main", "#0000ff" }, { "!u8-color-text", "#222222" } }, colors);
            }
        }

        [Fact]
        public void LessStylesheetInASubfolderOfTheThemeIsCompiledIntoThatSubfolder()
        {
            using (new WebHost())
            {
                WebHost.WriteFile("styles/update.theme/forms/form.less", "@main: #336699;\nform { color: @main; }");

                Assert.Contains("#336699", File.ReadAllText(update.Web.Base.Css.CssTools.BuildCss("update", "forms/form.less")));
            }
        }

        [Fact]
        public void JsonRpcCallAndUrlCallGiveTheSameResult()
        {
            using (var host = new WebHost())
            {
                var byUrl = host.Send("GET", "/api/types/get-channel-metadata?channelName=ThemeChannel");
                var byRpc = host.Send("POST", "/api/rpc", Json, "{\"n\":\"TypesChannel.GetChannelMetadata\",\"ps\":[{\"n\":\"channelName\",\"v\":\"ThemeChannel\"}]}");
                var byForm = host.Send("POST", "/api/types/get-channel-metadata", "application/x-www-form-urlencoded", "channelName=ThemeChannel");
                var byJsonArguments = host.Send("POST", "/api/types/get_channel_metadata", Json, "{\"channelName\":\"ThemeChannel\"}");

                Assert.Equal("ThemeChannel", ((Dictionary<string, object>)Parse(byUrl))["name"]);
                Assert.Equal(byUrl, byRpc);
                Assert.Equal(byUrl, byForm);
                Assert.Equal(byUrl, byJsonArguments);
            }
        }

        [Fact]
        public void FormKeyNamedWithTheParameterPrefixFillsTheParameter()
        {
            using (var host = new WebHost())
            {
                var scripts = Application.Current.Get<Contracts.Services.IScriptManager>().ScriptsFolder;
                Directory.CreateDirectory(Path.Combine(scripts, "reflection"));
                File.WriteAllText(Path.Combine(scripts, "reflection", "scriptsModule-def.json"), "{\"entries\":[{\"name\":\"$types\",\"category\":\"reflection\",\"scripts\":[\"types.js\"]}]}");
                Application.Current.Get<Contracts.Services.IScriptManager>().InvalidateCache();

                var types = (Dictionary<string, object>)((Dictionary<string, object>)Parse(host.Send("POST", "/api/types/get-types", "application/x-www-form-urlencoded", "options.CategoryFilter=reflection")))["types"];
                Assert.Equal(new[] { "$types" }, types.Keys);
            }
        }

        [Fact]
        public void BatchOfTwoCallsAnswersBothInOrder()
        {
            using (var host = new WebHost())
            {
                var answers = (object[])Parse(host.Send("POST", "/api/rpc", Json,
                    "{\"is\":[{\"n\":\"ThemeChannel.GetColors\"},{\"n\":\"TypesChannel.GetChannelMetadata\",\"ps\":[{\"n\":\"channelName\",\"v\":\"GraphChannel\"}]}]}"));

                Assert.Equal(2, answers.Length);
                Assert.Equal("#336699", ((Dictionary<string, object>)answers[0])["!u8-color-main"]);
                Assert.Equal("GraphChannel", ((Dictionary<string, object>)answers[1])["name"]);
            }
        }

        /// <summary>
        /// The web application (update.Web) refuses, in its PreProcessRequest hook, every call whose
        /// channel and method do not allow anonymous access while no user is logged on; the hook
        /// below does the same with the exception its session throws.
        /// </summary>
        [Fact]
        public void MethodNeedingLoggedOnUserRefusesAnonymousCallWithErrorResponse()
        {
            using (var host = new WebHost())
            {
                Application.Current.Get<IChannelRequestHandler>().PreProcessRequest += (sender, e) =>
                {
                    if (!(e.Context.Channel is IAllowAnonymousAccess) && !e.Context.Endpoint.Metadata.AllowAnonymousAccess)
                        throw new AccessDeniedException(update.Lib.Contracts.ErrorUids.Default.NotAuthenticated, "Access denied! No user has been authenticated with no session.");
                };

                var error = Error(host.Send("POST", "/api/graph/layout", Json, "{\"graph\":null,\"options\":null}"));
                Assert.Equal("AccessDeniedException", error["type"]);
                Assert.Equal("Access denied! No user has been authenticated with no session.", error["message"]);
                Assert.Equal(update.Lib.Contracts.ErrorUids.Default.NotAuthenticated.ToString(), error["errorUid"]);

                // TypesChannel allows anonymous access as a whole.
                Assert.IsType<object[]>(Parse(host.Send("GET", "/api/types/get-channels")));
            }
        }

        [Fact]
        public void UnknownChannelOrMethodGivesErrorResponse()
        {
            using (var host = new WebHost())
            {
                var unknownChannel = Error(host.Send("GET", "/api/nothing/get-colors"));
                Assert.Equal("ArgumentException", unknownChannel["type"]);
                Assert.Contains("'NothingChannel'", (string)unknownChannel["message"]);

                var unknownMethod = Error(host.Send("POST", "/api/rpc", Json, "{\"n\":\"ThemeChannel.GetShapes\"}"));
                Assert.Contains("has no method 'GetShapes'", (string)unknownMethod["message"]);

                // In a batch only the failing call answers with an error.
                var answers = (object[])Parse(host.Send("POST", "/api/rpc", Json, "{\"is\":[{\"n\":\"Nothing.Get\"},{\"n\":\"TypesChannel.GetChannels\"}]}"));
                Assert.Equal("ArgumentException", ((Dictionary<string, object>)((Dictionary<string, object>)answers[0])["error"])["type"]);
                Assert.Equal(3, ((object[])answers[1]).Length);
                Assert.Equal(200, host.StatusCode);
            }
        }

        [Fact]
        public void PostOnlyMethodRefusesGetAndItsPrivateOutputIsCachedByTheClientOnly()
        {
            using (var host = new WebHost())
            {
                var refused = Error(host.Send("GET", "/api/types/get-types"));
                Assert.Equal("AccessDeniedException", refused["type"]);

                var first = host.Send("POST", "/api/types/get-types", Json, "{\"UseCompiledScripts\":false}");
                Assert.Equal(new object[] { "~/scripts/core/root.js" }, ((Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)Parse(first))["types"])["$root"])["scripts"]);
                Assert.Equal("private, must-revalidate, max-age=3600", host.Headers["Cache-Control"]);
                Assert.False(host.Headers.ContainsKey("ETag"));

                // [CacheOutput(Private = true)]: the server keeps nothing that another user could be
                // given, so a changed module is seen at once.
                File.WriteAllText(Path.Combine(Application.Current.Get<Contracts.Services.IScriptManager>().ScriptsFolder, "core", "scriptsModule-def.json"), "{\"name\":\"core\",\"entries\":[]}");
                Application.Current.Get<Contracts.Services.IScriptManager>().InvalidateCache();
                Assert.Empty((Dictionary<string, object>)((Dictionary<string, object>)Parse(host.Send("POST", "/api/types/get-types", Json, "{\"UseCompiledScripts\":false}")))["types"]);
            }
        }

        [Fact]
        public void EmptyArgumentArrayCallsMethodWhoseOnlyParameterIsTheWriter()
        {
            using (var host = new WebHost())
            {
                Assert.Equal(host.Send("POST", "/api/types/get-reflection-scripts", Json, "{}"), host.Send("POST", "/api/types/get-reflection-scripts", Json, "[]"));
                Assert.Equal("#336699", ((Dictionary<string, object>)Parse(host.Send("POST", "/api/theme/get-colors", Json, "[]")))["!u8-color-main"]);
            }
        }

        [Fact]
        public void XmlWritingMethodAnswersUrlCallThroughTheAcceptHeader()
        {
            using (var host = new WebHost())
            {
                Application.Current.Get<IServiceFactory>().RegisterChannel(typeof(DocumentChannel));

                Assert.Equal("<document>x</document>", host.Send("GET", "/api/document/get-xml", accept: "application/xml"));
                // The accepted type named in a JSON-RPC envelope wins over the header.
                Assert.Contains("The client accepts 'application/json'", host.Send("POST", "/api/rpc", Json, "{\"n\":\"DocumentChannel.GetXml\",\"ac\":\"application/json\"}", accept: "application/xml"));
            }
        }

        [Fact]
        public void AddOrReplaceUnderATakenNameSwapsTheRouteInPlace()
        {
            var routes = new RouteCollection();
            routes.AddOrReplace("styles", new Route("styles/{*url}", new StopRoutingHandler()));
            routes.AddOrReplace("images", new Route("images/{*url}", new StopRoutingHandler()));
            var replacement = new Route("styles/current/{*url}", new StopRoutingHandler());

            routes.AddOrReplace("styles", replacement);

            Assert.Same(replacement, routes["styles"]);
            Assert.Same(replacement, routes[0]);
            Assert.Equal(2, routes.Count);
        }

        [Fact]
        public void FilterWriterChecksTheNamesInsideANestedFeed()
        {
            var json = ChannelTools.WriteJson(writer =>
            {
                var filter = new Channels.FeedWriters.FilterChannelWriter(writer, name => name != "password");
                filter.WriteElementStart("user");
                filter.Write(new UserFeed());
                filter.WriteElementEnd();
            });

            Assert.Equal("{\"user\":{\"name\":\"SU\"}}", json);
        }

        [Fact]
        public void ErrorTextShowsEachErrorOfTheChainOnce()
        {
            var text = new WebError(new System.Exception("a", new System.Exception("b", new System.Exception("c")))).ToString();

            Assert.Equal(3, text.Split('\n').Count(line => line.StartsWith("Type:")));
        }

        private sealed class UserFeed : IChannelFeed
        {
            public void Feed(IChannelWriter writer)
            {
                writer.Write("name", "SU");
                writer.Write("password", "crm");
            }
        }

        /// <summary>A channel method that writes XML, as the web application's format and schema methods do.</summary>
        public class DocumentChannel : ChannelBase, IAllowAnonymousAccess
        {
            public void GetXml(XmlWriter writer) => writer.WriteElementString("document", "x");
        }
    }
}
