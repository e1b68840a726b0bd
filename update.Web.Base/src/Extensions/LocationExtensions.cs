/*
 * Writes a location to a channel writer as one element, named "location" unless another name is
 * given, holding its lat and lng values.
 */
using update.Lib.Contracts.Geolocation;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Extensions
{
    public static class LocationExtensions
    {
        public static void Feed(this Location location, IChannelWriter writer, string elementName = "location")
        {
            writer.WriteElementStart(elementName);
            writer.Write("lat", location.Lat);
            writer.Write("lng", location.Lng);
            writer.WriteElementEnd();
        }
    }
}
