/*
 * Holds the parameter name prefix constant and the single shared ParameterBuilder that Builder
 * returns.
 */
namespace update.Crm.Data
{
    public static class Parameters
    {
        public const string ParameterPrefix = "$par";

        private static readonly ParameterBuilder _builder = new ParameterBuilder();

        public static ParameterBuilder Builder { get { return _builder; } }
    }
}
