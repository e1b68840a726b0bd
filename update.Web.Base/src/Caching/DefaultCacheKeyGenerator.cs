/*
 * Builds cache keys for channel method calls: the method's full name, a question mark, then one
 * "&name=value;" pair per parameter in position order, skipping built-in channel parameters.
 * Values are rendered by declared type: types that are not value types and not strings as JSON,
 * others by ToString, and null as "null".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using update.Lib.Contracts;
using update.Lib.Web.Json;
using update.Lib.Web.Json.Serialization;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Caching;

namespace update.Web.Base.Caching
{
	[Export(typeof(ICacheKeyGenerator))]
	public class DefaultCacheKeyGenerator : ICacheKeyGenerator
	{
		public string MakeCacheKey(string channelMethodFullName, IList<ParameterInfo> methodParameters, IList<object> methodParametersValues, bool excludeQueryString = false)
		{
			var queryBuilder = new StringBuilder();

			if (!excludeQueryString && methodParameters != null && methodParameters.Count > 0)
			{
				foreach (var parameter in methodParameters.OrderBy(p => p.Position))
				{
					if (ChannelEndpoint.IsBuiltInParameter(parameter.Name))
						continue;

					// Values are looked up by Position, so the list must hold one entry per
					// declared parameter, built-ins included, in declaration order.
					var paramValue = methodParametersValues[parameter.Position];
					queryBuilder = queryBuilder.AppendFormat("&{0}={1};", parameter.Name, paramValue == null ? "null" : GetValue(parameter, paramValue));
				}
			}

			// Example: "Ch.Get" with an int id of 5 gives "Ch.Get?&id=5;"; with excludeQueryString
			// set or no parameters it gives just "Ch.Get?".
			return String.Format("{0}?{1}", channelMethodFullName, queryBuilder.ToString());
		}

		string GetValue(ParameterInfo parameter, object val)
		{
			if (IsCompositeType(parameter))
				return SerializeObjectToString(val, parameter.ParameterType);

			// Reached only for value-type parameters, since other non-string types were serialized
			// above; items are joined each followed by a semicolon, so 1 and 2 give "1;2;".
			if (val is IEnumerable && !(val is string))
			{
				var start = String.Empty;

				return ((val as IEnumerable)
					.Cast<object>())
					.Aggregate(start, (current, paramValue) => current + (paramValue + ";"));
			}

			return val.ToString();
		}

		bool IsCompositeType(ParameterInfo parameter)
		{
			return !parameter.ParameterType.IsValueType
				&& !parameter.ParameterType.IsPrimitive
				&& typeof(string) != parameter.ParameterType;
		}

		string SerializeObjectToString(object instance, Type declaredType)
		{
			var serializer = new JsonSerializer();

			using (var sw = new StringWriter())
			{
				var jw = new JsonWriter(sw);
				jw.DateTimeSerializationKind = JsonDateTimeSerializationKind.None;

				serializer.Serialize(jw, instance, declaredType);

				return sw.ToString();
			}
		}
	}
}
