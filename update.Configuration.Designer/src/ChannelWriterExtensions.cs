/*
 * Serializes a set of entities under the given key as an array of their names only, writing an
 * empty array when the set is null.
 */
using System.Collections.Generic;
using System.Linq;

using update.Configuration.Entities;
using update.Web.Base;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;

namespace update.Configuration.Designer
{
  public static class ChannelWriterExtensions
  {
    internal static void WriteNames(this IChannelWriter writer, string name, IEnumerable<IEntity> entities)
    {
      writer.Serialize(name, entities == null ? new string[0] : entities.Select(entity => entity.Name));
    }
  }
}
