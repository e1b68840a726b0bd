/*
 * Maps one configured channel entry of the output-caching section to typed properties, each read
 * and written through the ConfigurationElement indexer under a named attribute. methodName and
 * channelType are required and together form the entry's key in the owning collection. The
 * remaining attributes are optional per-channel values matching the ICacheOutputMetadata settings.
 * The attribute-name constants are internal so the collection and section can refer to the same
 * names.
 */
using System;
using System.ComponentModel;
using System.Configuration;

namespace update.Web.Base.Contracts.Caching.Configuration
{
	public sealed class ChannelConfigurationElement : ConfigurationElement
	{
		internal const string MethodNamePropertyName = "methodName";

		/// <summary>
		/// The converter trims whitespace around the configured method name when the value is
		/// loaded.
		/// </summary>
		[ConfigurationProperty(MethodNamePropertyName, IsRequired = true)]
		[TypeConverter(typeof(WhiteSpaceTrimStringConverter))]
		public string MethodName
		{
			get { return this[MethodNamePropertyName] as string; }
			set { this[MethodNamePropertyName] = value; }
		}

		internal const string ChannelTypePropertyName = "channelType";

		/// <summary>
		/// TypeNameConverter turns the configured type name into a Type; the getter yields null if
		/// the stored value is not a Type.
		/// </summary>
		[ConfigurationProperty(ChannelTypePropertyName, IsRequired = true)]
		[TypeConverter(typeof(TypeNameConverter))]
		public Type ChannelType
		{
			get { return this[ChannelTypePropertyName] as Type; }
			set { this[ChannelTypePropertyName] = value; }
		}

		internal const string EnabledPropertyName = "enabled";

		/// <summary>
		/// Defaults to true, so a listed channel stays enabled unless its entry sets enabled to
		/// false.
		/// </summary>
		[ConfigurationProperty(EnabledPropertyName, DefaultValue = true, IsRequired = false)]
		public bool Enabled
		{
			get { return (bool)this[EnabledPropertyName]; }
			set { this[EnabledPropertyName] = value; }
		}

		internal const string AnonymousOnlyPropertyName = "anonymousOnly";

		/// <summary>
		/// Unlike the other nullable flags below, this one declares a default of false.
		/// </summary>
		[ConfigurationProperty(AnonymousOnlyPropertyName, DefaultValue = false, IsRequired = false)]
		public bool? AnonymousOnly
		{
			get { return (bool?)this[AnonymousOnlyPropertyName]; }
			set { this[AnonymousOnlyPropertyName] = value; }
		}

		internal const string ClientTimeSpanPropertyName = "clientTimeSpan";

		/// <summary>
		/// InfiniteIntConverter also accepts the text "infinite", which it maps to int.MaxValue;
		/// the same applies to serverTimeSpan.
		/// </summary>
		[ConfigurationProperty(ClientTimeSpanPropertyName, IsRequired = false)]
		[TypeConverter(typeof(InfiniteIntConverter))]
		public int? ClientTimeSpan
		{
			get { return (int?)this[ClientTimeSpanPropertyName]; }
			set { this[ClientTimeSpanPropertyName] = value; }
		}

		internal const string ServerTimeSpanPropertyName = "serverTimeSpan";

		[ConfigurationProperty(ServerTimeSpanPropertyName, IsRequired = false)]
		[TypeConverter(typeof(InfiniteIntConverter))]
		public int? ServerTimeSpan
		{
			get { return (int?)this[ServerTimeSpanPropertyName]; }
			set { this[ServerTimeSpanPropertyName] = value; }
		}

		internal const string PrivatePropertyName = "private";

		[ConfigurationProperty(PrivatePropertyName, IsRequired = false)]
		public bool? Private
		{
			get { return (bool?)this[PrivatePropertyName]; }
			set { this[PrivatePropertyName] = value; }
		}

		internal const string NoCachePropertyName = "noCache";

		[ConfigurationProperty(NoCachePropertyName, IsRequired = false)]
		public bool? NoCache
		{
			get { return (bool?)this[NoCachePropertyName]; }
			set { this[NoCachePropertyName] = value; }
		}

		internal const string MustRevalidatePropertyName = "mustRevalidate";

		[ConfigurationProperty(MustRevalidatePropertyName, IsRequired = false)]
		public bool? MustRevalidate
		{
			get { return (bool?)this[MustRevalidatePropertyName]; }
			set { this[MustRevalidatePropertyName] = value; }
		}

		internal const string ExcludeQueryStringFromCacheKeyPropertyName = "excludeQueryStringFromCacheKey";

		[ConfigurationProperty(ExcludeQueryStringFromCacheKeyPropertyName, IsRequired = false)]
		public bool? ExcludeQueryStringFromCacheKey
		{
			get { return (bool?)this[ExcludeQueryStringFromCacheKeyPropertyName]; }
			set { this[ExcludeQueryStringFromCacheKeyPropertyName] = value; }
		}
	}
}
