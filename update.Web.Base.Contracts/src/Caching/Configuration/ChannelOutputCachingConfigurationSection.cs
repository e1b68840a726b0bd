using System.Configuration;

namespace update.Web.Base.Contracts.Caching.Configuration
{
	/// <summary>
	/// Root section for channel output caching, read from the application configuration under the
	/// name below.
	/// </summary>
	public sealed class ChannelOutputCachingConfigurationSection : ConfigurationSection
	{
		/// <summary>
		/// Well-known name to lookup the configuration section in the main config file.
		/// </summary>
		internal const string ChannelOutputCachingConfigurationSectionName = "update.web.channelOutputCaching";

		/// <summary>
		/// The Channels Configuration Section
		/// </summary>
		public static ChannelOutputCachingConfigurationSection Instance
		{
			// Null when the section is not declared in the configuration file, so callers must
			// check.
			get { return (ChannelOutputCachingConfigurationSection)ConfigurationManager.GetSection(ChannelOutputCachingConfigurationSectionName); }
		}

		/// <summary>
		/// Indicates whether the System.Configuration.ConfigurationElement object is read
		/// only.
		/// </summary>
		public override bool IsReadOnly()
		{
			// Always writable, which lets code change settings in memory after loading.
			return false;
		}

		internal const string EnabledName = "enabled";
		
		/// <summary>
		/// Gets or sets the enable value.
		/// </summary>
		[ConfigurationProperty(EnabledName, DefaultValue = "false", IsRequired = false)]
		public bool Enabled
		{
			get { return (bool)this[EnabledName]; }
			set { this[EnabledName] = value; }
		}

		/// <summary>
		/// The name of the channels configuration property.
		/// </summary>
		internal const string ChannelsPropertyName = "channels";

		/// <summary>
		/// Gets or sets the channels collection.
		/// </summary>
		/// <value>The channels collection.</value>
		[ConfigurationProperty(ChannelsPropertyName, IsRequired = false)]
		public ChannelsConfigurationElementCollection Channels
		{
			get { return (ChannelsConfigurationElementCollection)this[ChannelsPropertyName]; }
			set { this[ChannelsPropertyName] = value; }
		}
	}
}
