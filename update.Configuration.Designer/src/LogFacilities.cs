/*
 * Shared log facilities: a general one named "Designer" and two sub-facilities for channels and
 * the web connector.
 */
using update.Lib.Logging;

namespace update.Configuration.Designer
{
  public static class LogFacilities
  {
    public static readonly LogFacility Default = new LogFacility("Designer");
    public static readonly LogFacility Channels = new LogFacility("Designer.Channels");
    public static readonly LogFacility WebConnector = new LogFacility("Designer.WebConnector");
  }
}
