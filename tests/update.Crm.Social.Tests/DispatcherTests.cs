/*
 * Checks the social dispatcher back end against SocialHost's local HTTP listener. Each test starts
 * a host with the social plug-in, sets how the listener answers, and creates the dispatcher
 * through the host's service factory under its service id. It then inspects the returned response
 * and the request the listener logged: method and path, body and headers.
 */
using System;
using update.Crm.Social.Dispatcher;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using Xunit;

namespace update.Crm.Social.Tests
{
    /// <summary>
    /// The dispatcher back end that the social service picks by its export name ("Social/Dispatcher/update"), talking
    /// REST to the configured dispatcher URL.
    /// </summary>
    public class DispatcherTests
    {
        /// <summary>
        /// The element is placed inside the PlugIns section of the settings SocialHost writes.
        /// </summary>
        private const string PlugIn = "<PlugIn type='update.Crm.Social.PlugIn, update.Crm.Social'/>";

        private static ISocialDispatcher CreateDispatcher()
        {
            var services = Application.Current;
            // The service factory is used through IFactory<ServiceId>, with the host's services
            // passed as the locator for the new instance.
            return (ISocialDispatcher)((IFactory<ServiceId>)services.Get<IServiceFactory>()).CreateInstance((ServiceId)"Social/Dispatcher/update", services);
        }

        [Fact]
        public void ReplyIsPostedToTheDispatcherAndItsTokenReturned()
        {
            using (var host = new SocialHost(PlugIn))
            {
                // The answer echoes method and path into CorrelationToken, so the returned token
                // shows which endpoint was called.
                host.Reply = (method, path) => Tuple.Create(200, "{\"CorrelationToken\":\"" + method + " " + path + "\",\"Status\":0}");

                var response = CreateDispatcher().SendReply(new DispatcherReplyRequest { ReplyToId = "msg-7", Subject = "Re", Text = "Thanks", SendPrivate = true });

                // A reply is sent as POST to "reply" under the configured API URL.
                Assert.Equal("POST reply", response.CorrelationToken);
                Assert.Equal(DispatcherResponse.StatusSuccess, response.Status);
                var request = host.Requests[0];
                Assert.Equal("POST reply", request.Item1);
                // The body carries the token from SOCIAL_SD_AuthToken, and ReplyToId is sent as
                // DestinationId.
                Assert.Contains("\"AuthenticationToken\":\"token-1\"", request.Item2);
                Assert.Contains("\"DestinationId\":\"msg-7\"", request.Item2);
                Assert.Contains("\"SendPrivate\":true", request.Item2);
                // The settings hold no client id, so the header carries "not-configured".
                Assert.Contains("ClientId: not-configured", request.Item3);
            }
        }

        [Fact]
        public void FailedHttpStatusThrowsInsteadOfReturningAResponse()
        {
            using (var host = new SocialHost(PlugIn))
            {
                host.Reply = (method, path) => Tuple.Create(500, "{\"Status\":0}");

                // An HTTP 500 makes the call throw instead of returning a DispatcherResponse, but
                // the request was still sent and logged.
                Assert.ThrowsAny<Exception>(() => CreateDispatcher().SendInvite(new DispatcherInviteRequest { ReplyToId = "msg-7", Text = "Join" }));
                Assert.Equal("POST invite", host.Requests[0].Item1);
            }
        }
    }
}
