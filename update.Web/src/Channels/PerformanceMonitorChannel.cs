/*
 * Exposes a performance monitor service to channel clients: browsing categories, instances and
 * counters, starting and stopping monitored counters, and reading their current values. Both
 * GetValues and GetMonitoredCounters read the same GetValues list, one writing each entry's Value
 * and the other its Id. StartCounter and StopCounter reply with the monitored ids.
 */
using System.Linq;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Web.Channels
{
  [Channel]
  public class PerformanceMonitorChannel : Channel
  {
    [ChannelMethod]
    public void GetValues(IChannelWriter writer)
    {
      var values = Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().GetValues();

      writer.WriteArrayStart("values");
      // Only the bare values are written, in list order, with no ids beside them.
      foreach (var value in values)
        writer.Write(value.Value);
      writer.WriteArrayEnd();
    }

    [ChannelMethod]
    public void GetMonitoredCounters(IChannelWriter writer)
    {
      var values = Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().GetValues();

      writer.WriteArrayStart("monitoredCounters");
      foreach (var value in values)
        writer.Write(value.Id);
      writer.WriteArrayEnd();
    }

    [ChannelMethod]
    public void GetCategories(IChannelWriter writer)
    {
      var categories = Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().GetCategories();
      // ToArray, from System.Linq, turns the returned sequence into the array WriteArray expects.
      writer.WriteArray("categories", categories.ToArray());
    }

    [ChannelMethod]
    public void GetInstances(IChannelWriter writer, string categoryName)
    {
      var instances = Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().GetInstances(categoryName);
      writer.WriteArray("instances", instances.ToArray());
    }

    [ChannelMethod]
    public void GetCounters(IChannelWriter writer, string categoryName, string instanceName)
    {
      var counters = Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().GetCounters(categoryName, instanceName);
      writer.WriteArray("counters", counters.ToArray());
    }

    [ChannelMethod]
    public void StartCounter(IChannelWriter writer, string categoryName, string instanceName, string counterName, string color)
    {
      Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().StartCounter(categoryName, instanceName, counterName, color);
      // Reusing GetMonitoredCounters makes the reply list the monitored ids as read after the
      // start call.
      GetMonitoredCounters(writer);
    }

    [ChannelMethod]
    public void StopCounter(IChannelWriter writer, string id)
    {
      Services.Get<update.Lib.Contracts.Services.IPerformanceMonitor>().StopCounter(id);
      // As in StartCounter, the reply lists the ids as read after the stop call.
      GetMonitoredCounters(writer);
    }
  }
}
