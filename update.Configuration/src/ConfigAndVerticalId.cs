/*
 * Mutable pair of a configuration id and a vertical id; both properties can be set by any caller.
 */
namespace update.Configuration
{
    using update.Configuration.Contracts;

    public class ConfigAndVerticalId : IConfigAndVerticalId
    {
        public int ConfigId { get; set; }

        public int VerticalId { get; set; }
    }
}
