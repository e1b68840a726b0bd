using update.Lib.Web.Json.Serialization;
using update.Configuration.Contracts;

namespace update.Configuration.Json
{
    static class BuiltInJsonSerializers
    {
        #region Methods

        //
        // Public methods
        //

        public static void Register()
        {
            // Indexer assignment replaces any serializer already registered for the type, so
            // calling Register repeatedly does not throw.
            JsonSerializer.Serializers[typeof(Image)] = new ImageJsonSerializer();
            JsonSerializer.Serializers[typeof(ActionTemplate)] = new ActionTemplateJsonSerializer();
        }

        public static void Unregister()
        {
            // This removes the entry for the type even if another caller registered it.
            JsonSerializer.Serializers.Remove(typeof(Image));
            JsonSerializer.Serializers.Remove(typeof(ActionTemplate));
        }

        #endregion
    }
}
