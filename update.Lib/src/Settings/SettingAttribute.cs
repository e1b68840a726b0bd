#region Usings

using System;
using update.Lib.Contracts;

#endregion

namespace update.Lib.Settings
{
    /// <summary>
    /// Provides annotation for settings placed directly on an object.
    /// This attribute can also be used to override the settings path.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class SettingAttribute : Attribute
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the optional section override.
        /// </summary>
        public string Section { get; set; }

        /// <summary>
        /// Gets or sets an optional name override.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the optional setting provider that
        /// this setting is associated with.
        /// </summary>
        public Type ProviderType { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="IParser"/> type that should
        /// be used to parse the setting value - rather than attempting a deserialize.
        /// </summary>
        public Type ParserType { get; set; }

        /// <summary>
        /// Gets or sets the settings deserialization type to use when
        /// attempting to construct the value for this property.
        /// </summary>
        public SettingsDeserializationType DeserializationType { get; set; }

        #endregion
    }
}
