/*
 * Extension helpers that pass a WampId through the JSON reader and writer as a 64-bit integer
 * value, plus a writer shortcut that emits an empty object, {}.
 */
using update.Lib.Web.Json;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
  internal static class JsonReaderExtensions
  {
    public static WampId ReadWampId( this IJsonReader reader )
    {
      return new WampId( reader.ReadInt64() );
    }
  }

  internal static class JsonWriterExtensions
  {
    public static void Write( this IJsonWriter writer, WampId wampId )
    {
      writer.Write( wampId.Value );
    }

    public static void WriteEmptyObject( this IJsonWriter writer )
    {
      writer.WriteObjectStart();
      writer.WriteObjectEnd();
    }
  }
}
