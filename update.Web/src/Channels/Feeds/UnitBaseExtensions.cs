using update.Configuration.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels.Feeds
{
  /// <summary>
  /// Provides an extension to <see cref="UnitBase"/> to feed base system configuration information to <see cref="IChannelWriter"/>.
  /// </summary>
  internal static class UnitBaseExtensions
  {
    /// <summary>
    /// Feeds basic <see cref="UnitBase"/> information to the <see cref="IChannelWriter"/>.
    /// </summary>
    /// <param name="unit">The unit.</param>
    /// <param name="writer">The writer.</param>
    public static void WriteUnitInfo(this UnitBase unit, IChannelWriter writer)
    {
      // All four values are written unconditionally, so the client can rely on every key being
      // present inside unitInfo.
      writer.WriteElementStart("unitInfo");

      writer.Write("unitName", unit.UnitName);
      writer.Write("unitSubName", unit.UnitSubName);
      writer.Write("configurationId", unit.ConfigurationId);
      writer.Write("unitType", unit.UnitType.ToString());

      writer.WriteElementEnd();
    }
  }
}
