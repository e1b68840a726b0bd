/*
 * Plain data holder for one channel call: its id, accepted content type, endpoint name and
 * endpoint, parameters, and any error.
 */
using System;
using System.Collections.Generic;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels {
    public class ChannelRequest {
        public string Id { get; set; }
        public string Accept { get; set; }
        public string EndpointName { get; set; }
        public IChannelEndpoint Endpoint { get; set; }
        public IDictionary<string, object> Parameters { get; set; }
        public Exception Error { get; set; }
    }
}
