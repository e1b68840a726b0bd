using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Extensions;
using update.Lib.Web.Http;
using update.Web.Base.Caching;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Caching;
using update.Web.Base.Contracts.Caching.Configuration;
using update.Web.Base.Contracts.Caching.Time;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels
{
	/// <summary>
	/// Callable endpoint over one public method of a channel instance: binds the parsed parameters
	/// to the method's parameters by name, runs the channel's pre- and post-invoke hooks and applies
	/// the method's [CacheOutput] and [InvalidateCacheOutput] metadata.
	/// </summary>
	public class ChannelEndpoint : IChannelEndpoint
	{
		private readonly MethodInfo _method;
		private readonly IList<IChannelParameterInfo> _parameters;

		public ChannelEndpoint(string name, object instance, MethodInfo method)
		{
			if (instance == null)
				throw new ArgumentNullException("instance");
			if (method == null)
				throw new ArgumentNullException("method");

			Name = name;
			Instance = instance;
			_method = method;
			_parameters = method.GetParameters().Select(p => (IChannelParameterInfo)new ParameterInfoAdapter(p)).ToList().AsReadOnly();
			Metadata = CreateMetadata(instance, method);
		}

		public string Name { get; private set; }

		public Type DeclaredType { get { return _method.ReturnType; } }

		public object Instance { get; private set; }

		public IChannelEndpointMetadata Metadata { get; private set; }

		public IList<IChannelParameterInfo> Parameters { get { return _parameters; } }

		public IChannelParameterInfo GetParameterInfo(string parameterName)
		{
			return _parameters.FirstOrDefault(p => string.Equals(p.Name, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// "writer" and "output" are filled by the request handler with the response writer, never
		/// by the client.
		/// </summary>
		public static bool IsBuiltInParameter(string parameterName)
		{
			return string.Equals(parameterName, "writer", StringComparison.OrdinalIgnoreCase) ||
				string.Equals(parameterName, "output", StringComparison.OrdinalIgnoreCase);
		}

		public static bool IsBuiltInParameter(IChannelParameterInfo parameter)
		{
			return IsBuiltInParameter(parameter.Name);
		}

		public object Invoke(IDictionary<string, object> parameters, IChannelRequestContext context, out bool ifFromCache)
		{
			ifFromCache = false;

			var preInvoke = Instance as IChannelPreInvoke;
			if (preInvoke != null)
				preInvoke.PreInvoke(_method, parameters);

			var arguments = BindArguments(parameters);
			var cacheOutput = GetCacheOutputMetadata();
			object result;
			// Server and client caching apply to feed responses only; XML, JSON-writer and raw
			// exports write their own output.
			var writerParameter = GetParameterInfo("writer") ?? GetParameterInfo("output");
			if (cacheOutput != null && (writerParameter == null || writerParameter.Type == typeof(IChannelWriter)))
				result = InvokeCached(cacheOutput, arguments, context, writerParameter == null ? -1 : _parameters.IndexOf(writerParameter), out ifFromCache);
			else
				result = _method.Invoke(Instance, arguments);

			InvalidateCacheOutput();

			var postInvoke = Instance as IChannelPostInvoke;
			if (postInvoke != null)
				postInvoke.PostInvoke(_method, parameters);

			return result;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Missing values take the parameter's declared default, or the default of its type; a
		/// null sent for a value type becomes that type's default too.
		/// </summary>
		private object[] BindArguments(IDictionary<string, object> parameters)
		{
			var infos = _method.GetParameters();
			var arguments = new object[infos.Length];
			for (var i = 0; i < infos.Length; i++)
			{
				object value;
				if (parameters != null && parameters.TryGetValue(infos[i].Name, out value) && value != null)
					arguments[i] = value;
				else if (infos[i].HasDefaultValue)
					arguments[i] = infos[i].DefaultValue;
				else
					arguments[i] = infos[i].ParameterType.IsValueType ? Activator.CreateInstance(infos[i].ParameterType) : null;
			}
			return arguments;
		}

		/// <summary>
		/// The feed is rendered into a buffer once and kept for ServerTimeSpan seconds; hits write
		/// the stored text into the response writer, or answer 304 when the client's ETag matches.
		/// Private output is cached by the client only, never on the server.
		/// </summary>
		private object InvokeCached(ICacheOutputMetadata cacheOutput, object[] arguments, IChannelRequestContext context, int writerIndex, out bool ifFromCache)
		{
			ifFromCache = false;
			var httpContext = HttpContext.Current;
			var isAuthenticated = httpContext != null && httpContext.User != null && httpContext.User.Identity.IsAuthenticated;
			if (cacheOutput.ServerTimeSpan <= 0 || cacheOutput.Private || (cacheOutput.AnonymousOnly && isAuthenticated) || !MimeTypes.IsJson(context.Writer.ContentType))
			{
				WriteClientCacheHeaders(context, cacheOutput, null);
				return _method.Invoke(Instance, arguments);
			}

			var cache = Application.Current.Get<IRuntimeMemoryCache>();
			var key = CreateCacheKeyGenerator(cacheOutput).MakeCacheKey(MethodFullName(_method), _method.GetParameters(), arguments, cacheOutput.ExcludeQueryStringFromCacheKey);
			var text = cache.Get<string>(key);
			var etag = cache.Get<string>(key + CacheConstants.EtagKey);
			if (text == null || etag == null)
			{
				var buffer = new StringWriter(CultureInfo.InvariantCulture);
				var writer = new FeedWriters.JsonWriter(buffer);
				writer.Open();
				if (writerIndex >= 0)
					arguments[writerIndex] = writer;
				var result = _method.Invoke(Instance, arguments);
				if (DeclaredType != typeof(void))
					ChannelTools.Serialize(writer, null, result, DeclaredType);
				writer.Close();

				text = buffer.ToString();
				etag = ToETag(text);
				var expiration = new ShortTime(cacheOutput.ServerTimeSpan, cacheOutput.ClientTimeSpan).Execute(DateTime.Now).AbsoluteExpiration;
				cache.Add(key + CacheConstants.EtagKey, etag, expiration);
				cache.Add(key, text, expiration, key + CacheConstants.EtagKey);
			}

			ifFromCache = true;
			WriteClientCacheHeaders(context, cacheOutput, etag);
			if (httpContext != null && HttpCachingTools.MatchesETag(httpContext.Request.Headers[CacheConstants.IfNoneMatchHeader], etag))
			{
				httpContext.Response.StatusCode = 304;
				return null;
			}

			context.Writer.WriteRaw(null, text);
			return null;
		}

		private static void WriteClientCacheHeaders(IChannelRequestContext context, ICacheOutputMetadata cacheOutput, string etag)
		{
			var cacheControl = new List<string> { cacheOutput.Private ? "private" : "public" };
			if (cacheOutput.NoCache)
				cacheControl.Add("no-cache");
			if (cacheOutput.MustRevalidate)
				cacheControl.Add("must-revalidate");
			cacheControl.Add("max-age=" + cacheOutput.ClientTimeSpan.ToString(CultureInfo.InvariantCulture));
			context.AddHeader("Cache-Control", string.Join(", ", cacheControl));
			if (etag != null)
				context.AddHeader(CacheConstants.EtagHeader, etag);
		}

		private static string ToETag(string text)
		{
			using (var hasher = MD5.Create())
				return "\"" + hasher.ComputeHash(Encoding.UTF8.GetBytes(text)).ToHexLower() + "\"";
		}

		private static ICacheKeyGenerator CreateCacheKeyGenerator(ICacheOutputMetadata cacheOutput)
		{
			if (cacheOutput.CacheKeyGenerator != null)
				return (ICacheKeyGenerator)Activator.CreateInstance(cacheOutput.CacheKeyGenerator);
			return Application.Current.TryGet<ICacheKeyGenerator>() ?? new DefaultCacheKeyGenerator();
		}

		/// <summary>
		/// Keys start with the name of the type that first declared the method, so an override in
		/// a derived channel shares the entries that [InvalidateCacheOutput] on the base type drops.
		/// </summary>
		private static string MethodFullName(MethodInfo method)
		{
			return method.GetBaseDefinition().DeclaringType.FullName + "." + method.Name;
		}

		private void InvalidateCacheOutput()
		{
			var attributes = _method.GetCustomAttributes<InvalidateCacheOutputAttribute>(true).ToList();
			if (attributes.Count == 0)
				return;

			var cache = Application.Current.Get<IRuntimeMemoryCache>();
			foreach (var attribute in attributes)
			{
				var method = (attribute.ChannelType ?? Instance.GetType()).GetMethod(attribute.MethodName);
				if (method != null)
					cache.RemoveStartsWith(MethodFullName(method) + "?");
			}
		}

		/// <summary>
		/// The [CacheOutput] attribute, overridden by the matching entry of the
		/// "update.web.channelOutputCaching" section; a section that is present but not enabled
		/// turns output caching off.
		/// </summary>
		private ICacheOutputMetadata GetCacheOutputMetadata()
		{
			var attribute = _method.GetCustomAttribute<CacheOutputAttribute>(true);
			var section = ChannelOutputCachingConfigurationSection.Instance;
			if (section == null)
				return attribute;
			if (!section.Enabled)
				return null;

			var element = section.Channels == null ? null : section.Channels
				.FirstOrDefault(c => c.ChannelType != null && c.ChannelType.IsInstanceOfType(Instance) && string.Equals(c.MethodName, _method.Name, StringComparison.Ordinal));
			if (element == null)
				return attribute;
			if (!element.Enabled)
				return null;

			var result = attribute ?? new CacheOutputAttribute { ClientTimeSpan = CacheConstants.DefaultClientTimeSpan, ServerTimeSpan = CacheConstants.DefaultServerTimeSpan };
			return new CacheOutputAttribute
			{
				AnonymousOnly = element.AnonymousOnly ?? result.AnonymousOnly,
				ClientTimeSpan = element.ClientTimeSpan ?? result.ClientTimeSpan,
				ServerTimeSpan = element.ServerTimeSpan ?? result.ServerTimeSpan,
				Private = element.Private ?? result.Private,
				NoCache = element.NoCache ?? result.NoCache,
				MustRevalidate = element.MustRevalidate ?? result.MustRevalidate,
				ExcludeQueryStringFromCacheKey = element.ExcludeQueryStringFromCacheKey ?? result.ExcludeQueryStringFromCacheKey,
				CacheKeyGenerator = result.CacheKeyGenerator
			};
		}

		/// <summary>
		/// [ChannelMethod] settings, with anonymous access also granted by IAllowAnonymousAccess on
		/// the channel and the HTTP method protection of [Channel] used when the method keeps the
		/// default.
		/// </summary>
		private static IChannelEndpointMetadata CreateMetadata(object instance, MethodInfo method)
		{
			var attribute = method.GetCustomAttribute<ChannelMethodAttribute>(true);
			var protection = attribute == null ? HttpMethodProtectionOptions.Default : attribute.HttpMethodProtection;
			if (protection == HttpMethodProtectionOptions.Default)
			{
				protection = instance.GetType().GetCustomAttributes<ChannelAttribute>(true)
					.Select(a => a.HttpMethodProtection)
					.FirstOrDefault(p => p != HttpMethodProtectionOptions.Default);
			}

			return new EndpointMetadata(attribute != null && attribute.AllowAnonymousAccess || instance is IAllowAnonymousAccess)
			{
				AssertRole = attribute == null ? null : attribute.AssertRole,
				Tag = attribute == null ? null : attribute.Tag,
				HttpMethodProtection = protection
			};
		}

		private sealed class EndpointMetadata : IChannelEndpointMetadata
		{
			public EndpointMetadata(bool allowAnonymousAccess)
			{
				AllowAnonymousAccess = allowAnonymousAccess;
			}

			public bool AllowAnonymousAccess { get; private set; }
			public string AssertRole { get; set; }
			public string Tag { get; set; }
			public HttpMethodProtectionOptions HttpMethodProtection { get; set; }
		}

		private sealed class ParameterInfoAdapter : IChannelParameterInfo
		{
			private readonly ParameterInfo _parameter;

			public ParameterInfoAdapter(ParameterInfo parameter)
			{
				_parameter = parameter;
			}

			public string Name { get { return _parameter.Name; } }
			public Type Type { get { return _parameter.ParameterType; } }
			public bool HasDefaultValue { get { return _parameter.HasDefaultValue; } }
			public object DefaultValue { get { return _parameter.HasDefaultValue ? _parameter.DefaultValue : null; } }
		}
	}
}
