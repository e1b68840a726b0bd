/*
 * Holds the channel items of the output-caching section and lets callers enumerate them as typed
 * ChannelConfigurationElement values.
 */
using System.Collections;
using System.Linq;
using System.Configuration;
using System.Collections.Generic;

namespace update.Web.Base.Contracts.Caching.Configuration
{
	[ConfigurationCollection(typeof(ChannelConfigurationElement), AddItemName = "channel")]
	public sealed class ChannelsConfigurationElementCollection : ConfigurationElementCollection, IEnumerable<ChannelConfigurationElement>
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ChannelConfigurationElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			var channel = element as ChannelConfigurationElement;
			// The key is the channel type's name, a dot, then the method name: type X with method
			// Get gives "X.Get", so two entries with the same pair share one key.
			return channel == null ? null : string.Concat(channel.ChannelType.ToString(), ".", channel.MethodName);
		}

		public ChannelConfigurationElement this[int index]
		{
			get { return BaseGet(index) as ChannelConfigurationElement; }
		}

		IEnumerator<ChannelConfigurationElement> IEnumerable<ChannelConfigurationElement>.GetEnumerator()
		{
			// Walks indexes 0 to Count - 1 through the typed indexer, so order follows the base
			// collection.
			return Enumerable.Range(0, Count).Select(i => this[i]).GetEnumerator();
		}
	}
}
