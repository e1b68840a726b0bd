using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Web;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Lib.Web.Json;

namespace update.Web.Base.Channels.Parsers {

	/// <summary>
	/// Class UrlRequestParser.
	/// </summary>
	internal class UrlRequestParser {
		private readonly IChannelEndpointFactory _endpointFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="UrlRequestParser"/> class.
		/// </summary>
		public UrlRequestParser() {
			_endpointFactory = Application.Current.Get<IChannelEndpointFactory>();
		}

		/// <summary>
		/// Parses a query to a list of channel requests.
		/// </summary>
		/// <param name="request">The request to parse.</param>
		/// <returns>The list of parsed channel requests.</returns>
		[NotNull]
		public ChannelRequests Parse(HttpRequestBase request) {
			// Resolves the endpoint name from the URL path; a path with neither "api/" nor
			// "api-r/" yields null and fails below.
			string endpointName = UrlToEndpoint(request.Url);

			if(string.IsNullOrEmpty(endpointName))
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Failed to parse channel request! No endpoint was found in url '{0}'", request.Url.LocalPath));

			// The endpoint is created here only so ToJson can read its parameter list; the request
			// actually returned is rebuilt by JsonRpcRequestParser from the generated JSON.
			var parsed = new ChannelRequest { EndpointName = endpointName, Endpoint = _endpointFactory.CreateEndpoint(endpointName) };

			/*
			 * The parameter names and values will not be decoded.
			 * @returns
			 * A NameValueCollection that contains the query string parameters.
			 */
			NameValueCollection parameters = (request.HttpMethod == "GET") ? request.Unvalidated.QueryString : request.Unvalidated.Form;

			string json = null;
			// Only a GET whose query collection is not a plain NameValueCollection gets the
			// whole-query-as-JSON attempt; anything else goes straight through ToJson.
			if(request.HttpMethod == "GET" && (parameters.GetType() != typeof(NameValueCollection))) {
				/*
				 * Format of query string is the same as Form encoding: https://msdn.microsoft.com/en-us/library/system.web.httprequest.querystring
				 * Try to the whole query string as JSON object. If it fails, fallback to forms.
				 */
				json = WebUtility.UrlDecode(request.Unvalidated.QueryString.ToString());
				// A query string that does not decode to JSON falls back to treating each key as a
				// form field.
				if(!JsonConvert.IsJson(json))
					json = ToJson(parameters, parsed.Endpoint);
			}
			else
				json = ToJson(parameters, parsed.Endpoint);

			/*
			 * 'parsed' could be reused, but there's not such a constructor
			 */

			return new JsonRpcRequestParser().Parse(new JsonReader(json));
		}

		/// <summary>
		/// Builds a single-request JSON document of the form {"n": endpoint, "ps": [{"n": name,
		/// "v": value}], "id", "ot"} so the JSON-RPC parser can read it.
		/// </summary>
		private static string ToJson(NameValueCollection parameters, IChannelEndpoint endpoint) {
			var endpointParameters = endpoint.Parameters;
			string prefix = null;

			// Leading built-in parameters are skipped; SkipWhile stops at the first non-built-in
			// one, so built-in parameters after it still count.
			var serializableParameters = endpointParameters.SkipWhile(ChannelEndpoint.IsBuiltInParameter);
			/*
			 * For example: api/work_order/save_model?model.id=10002&model.smu=1000&model.faultCode=KL6
			 * The endpoint indicates there's only one parameter (model), and it is a composite type.
			 * Because the parameter, model, was omitted in query, the prefix (model.) should be added, otherwise model.id,
			 * model.smu and model.faultCode will be parsed as ordinary JsonObject. Causing SaveModel fails later.
			 */
			if(serializableParameters.Count() == 1) {
				var singleParameter = serializableParameters.First();
				if(IsCompositeType(singleParameter)) {
					// With a single composite parameter named "model", a key "id2" becomes
					// "model.id2" so all keys land on that one parameter.
					prefix = singleParameter.Name + ".";
				}
			}

			var jsonObjects = new System.Collections.Generic.Dictionary<string, Lib.Web.Json.Serialization.JsonObject>();
			var rootJsonObject = new Lib.Web.Json.Serialization.JsonObject { IsArray = false };
			/*
			 * Create a JSON object to fetch all properties of the request.
			 * Assign the object name determined by endpoint.
			 */
			var ps = new Lib.Web.Json.Serialization.JsonObject { IsArray = true };
			rootJsonObject["n"] = endpoint.Name;
			rootJsonObject["ps"] = ps;
			// parse the query string

			foreach(string parameter in parameters.AllKeys) {
				// ignore empty keys or missing parameter
				if(string.IsNullOrEmpty(parameter))
					continue;

				string[] parameterValues = parameters.GetValues(parameter);
				string parameterValue = null;
				object v;
				// A key with one value yields a string; a key repeated in the query yields the
				// string array.
				if(parameterValues != null && parameterValues.Length == 1) {
					parameterValue = parameterValues[0];
					v = parameterValue;
				}
				else
					v = parameterValues;

				// "id" and "ot" parameters go at the top level of the created JsonObject
				if(parameter == "id" || parameter == "ot") {
					// Only a single value is kept for "id" and "ot"; repeated values leave them
					// null.
					rootJsonObject[parameter] = parameterValue;
				} else {
					var psName = parameter;
					/*
					 * Create a new path-like string as the new name of this parameter.
					 * For example, model.carriage.tuMeasure; model.carriage.priority; model.carriage. 
					 * When defined SaveModel(Carriage model), model should be added as prefix as show above description to demonstrate the situation.
					 */
					if(prefix != null && !(parameter + ".").StartsWith(prefix)) {
						psName = prefix + psName;
					}
					var psPath = psName.Split('.');
					/*
					 * The first segment of the path (e.g. model in model.carriage.tuMeasure) names the parameter.
					 * 1、Look up the JsonObject for that name in jsonObjects.
					 * 2、If none exists yet, create one with "n" set to the name, store it in jsonObjects
					 * and add it to the 'ps' object of rootJsonObject.
					 * 3、Set the value below "v" along the remaining path.
					 */
					Lib.Web.Json.Serialization.JsonObject root;
					string key = psPath[0];
					// Keys sharing a first segment, like model.smu and model.faultCode, merge into
					// one parameter object.
					if(!jsonObjects.TryGetValue(key, out root)) {
						root = new Lib.Web.Json.Serialization.JsonObject();
						root["n"] = key;
						jsonObjects[key] = root;
						ps[key] = root;
					}
					/*
					 * Set the value of psPath to position.
					 */
					psPath[0] = "v";
					root.Set(psPath, v);
				}
			}

			using(var writer = new System.IO.StringWriter()) {
				var jsonWriter = new JsonWriter(writer) { CamelCasePropertiesNames = false };
				rootJsonObject.WriteJson(jsonWriter);

				return writer.ToString();
			}
		}

		private static bool IsCompositeType(IChannelParameterInfo parameter) {
			// Strings, primitives and structs count as simple; any other reference type is treated
			// as composite.
			return !parameter.Type.IsValueType && !parameter.Type.IsPrimitive && typeof(string) != parameter.Type;
		}

		/// <summary>Converts URL to endpoint path.</summary>
		/// <param name="url">The URI of the channel.</param>
		/// <returns>System.String.</returns>
		public static string UrlToEndpoint(Uri url) {
			string localPath = url.LocalPath;
			const string apiPath = "api/";
			const string apiRunPath = "api-r/";
			int index = localPath.IndexOf(apiPath, StringComparison.Ordinal);
			string pathPart;
			if(index < 0) {
				index = localPath.IndexOf(apiRunPath, StringComparison.Ordinal);
				if(index < 0)
					return null;
				pathPart = apiRunPath;
			}
			else
				pathPart = apiPath;

			// Only the first "api/" occurrence is used; anything before it, such as a virtual
			// directory, is dropped.
			localPath = localPath.Substring(index + pathPart.Length);

			index = localPath.IndexOf('/');
			if(index >= 0) {
				string dllName = localPath.Substring(0, index);
				string channelName = localPath.Substring(index + 1);
				// "work_order/save_model" becomes "WorkOrderChannel.SaveModel" with ToPascalCase
				// applied to each side; any further slashes stay inside the second part.
				localPath = dllName.ToPascalCase() + "Channel." + channelName.ToPascalCase();
			}
			else {
				// A path with no slash names only the channel, for example "work_order" becomes
				// "WorkOrderChannel".
				localPath = localPath.ToPascalCase() + "Channel";
			}

			return localPath;
		}
	}
}
