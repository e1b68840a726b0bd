// Stands in for the social dispatcher's outbound service (the calls of update.Crm.Social's dispatcher client):
// POST reply and POST invite. The header ApiKey and the body's AuthenticationToken must match the settings; each
// message sent is kept in memory under a new correlation token. Failures come back as a non-zero Status, as the
// dispatcher reports them.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Newtonsoft.Json.Linq;

namespace SocialCommunity
{
    public sealed class Dispatcher
    {
        public const int StatusUnknownToken = 1, StatusNoDestination = 2;

        private readonly Dictionary<string, JObject> _sent = new Dictionary<string, JObject>();
        private readonly string _authenticationToken, _apiKey;

        public Dispatcher(string authenticationToken, string apiKey)
        {
            _authenticationToken = authenticationToken;
            _apiKey = apiKey;
        }

        public Reply Handle(string method, string path, NameValueCollection headers, JObject data)
        {
            if (method != "POST" || (path != "reply" && path != "invite")) return Reply.Error(404, "No call " + method + " " + path + ".");
            if (headers["ApiKey"] != _apiKey) return Reply.Error(401, "Unknown API key.");
            if ((string)data["AuthenticationToken"] != _authenticationToken)
                return Reply.Ok(new { Status = StatusUnknownToken, ErrorDescription = "The authentication token is not known to the dispatcher." });
            if (string.IsNullOrEmpty((string)data["DestinationId"]))
                return Reply.Ok(new { Status = StatusNoDestination, ErrorDescription = "The message names no DestinationId to answer." });

            var token = Guid.NewGuid().ToString();
            data["Kind"] = path;
            lock (_sent) _sent.Add(token, data);
            Console.WriteLine("dispatcher: {0} to {1} sent{2} as {3}: {4}", path, data["DestinationId"], (bool?)data["SendPrivate"] == true ? " privately" : "", token, data["Subject"]);
            return Reply.Ok(new { CorrelationToken = token, Status = 0 });
        }
    }
}
