/*
 * Writes route DataTokens and Values as two nested elements under "routeData"; a null routeData
 * writes nothing. Each entry is written under its key.
 */
using System.Web.Routing;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Extensions
{

    public static class RouteDataExtensions
    {
        public static void Feed(this RouteData routeData, IChannelWriter writer)
        {
            if (routeData == null)
            {
                return;
            }
            writer.WriteElementStart("routeData");
            var tokens = routeData.DataTokens;
            if (tokens != null)
            {
                writer.WriteElementStart("tokens");
                foreach (var token in tokens)
                {
                    // Values that are not strings are passed to the writer as null.
                    writer.Write(token.Key, token.Value as string);
                }
                writer.WriteElementEnd();
            }
            var values = routeData.Values;
            if (values != null)
            {
                writer.WriteElementStart("values");
                foreach (var token in values)
                {
                    writer.Write(token.Key, token.Value as string);
                }
                writer.WriteElementEnd();
            }
            writer.WriteElementEnd();
        }
    }
}
