/*
 * Both Register and Unregister have empty bodies, so they change nothing.
 */
using update.Lib.Web.Css.Sprites;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Configuration.Contracts;

namespace update.Configuration.Json
{
    static class BuiltInJsonDeserializers
    {
        public static void Register()
        {
        }

        public static void Unregister()
        {
        }
    }
}
