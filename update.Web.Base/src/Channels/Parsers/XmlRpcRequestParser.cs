/*
 * Turns an XML channel request document into a ChannelRequests set. The root is either a <cs>
 * element holding <c> request elements or a single <c> element. Each <c> names its endpoint in an
 * "n" attribute and holds <p n="..."> parameter elements. ParseParameters looks up each
 * parameter's declared type on the endpoint, and ParseParameter picks a reader for that type:
 * arrays, strings, enums and value types are read from element content, and other types are read
 * through IXmlSerializable or a cached XmlSerializer. The root attributes "accept" and "transact"
 * apply to the whole set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using update.Lib.Xml;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Channels.Parsers {
	/// <summary>
	/// Class XmlRpcRequestParser.
	/// </summary>
	internal class XmlRpcRequestParser {
		/// <summary>
		/// The common signature of the per-kind readers, so ParseParameter can choose one and call
		/// it after handling the enclosing element.
		/// </summary>
		private delegate Object XmlParameterParser(Type type, XmlReader reader);

		/// <summary>
		/// Serializers keyed by the type's full name, created lazily and shared by all instances;
		/// every access goes through _serializersLock.
		/// </summary>
		private static Dictionary<string, XmlSerializer> _serializersByType;
		private static readonly object _serializersLock = new object();

		private readonly IChannelEndpointFactory _endpointFactory;
		/// <summary>
		/// Initializes a new instance of the <see cref="XmlRpcRequestParser"/> class.
		/// </summary>
		public XmlRpcRequestParser() {
			// Resolved once from the application container, so Application.Current must be ready
			// before construction.
			_endpointFactory = Application.Current.Get<IChannelEndpointFactory>();
		}

		/// <summary>
		/// Parses the channel requests from the specified file.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>ParsedChannelRequests.</returns>
		[NotNull]
		public ChannelRequests Parse(Stream stream) {
			// The context pre-declares the xsi prefix, so documents may use xsi attributes without
			// declaring that namespace.
			XmlParserContext context = CreateXmlParserContext();

			using(var textReader = new StreamReader(stream)) {
				using(var reader = XmlReader.Create(textReader, null, context)) {
					return Parse(reader);
				}
			}
		}

		/// <summary>
		/// Parses the channel requests from the specified text reader.
		/// </summary>
		/// <param name="textReader">The text reader.</param>
		/// <returns>ParsedChannelRequests.</returns>
		[NotNull]
		public ChannelRequests Parse(TextReader textReader) {
			XmlParserContext context = CreateXmlParserContext();
			XmlReader reader = XmlReader.Create(textReader, null, context);

			return Parse(reader);
		}

		/// <summary>
		/// Parses the channel requests from the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns>ParsedChannelRequests.</returns>
		[NotNull]
		public ChannelRequests Parse(XmlReader reader) {
			var parsed = new ChannelRequests();

			string accept = null;
			// accept is read only when the reader is on a start element. transact is parsed as an
			// XML Schema boolean, so "true", "false", "1" and "0" are accepted and anything else
			// throws.
			if(reader.IsStartElement())
				accept = reader.GetAttribute("accept");

			var transact = reader.GetAttribute("transact");
			if(!string.IsNullOrEmpty(transact))
				parsed.Options.Transact = XmlConvert.ToBoolean(transact);

			// Batch form: each <c> child gets the next id from 0 and the root's accept.
			if(reader.LocalName == "cs") {
				reader.ReadStartElement("cs");

				int id = 0;
				while(reader.IsStartElement("c")) {
					var request = Parse(reader, id++);
					request.Accept = accept;
					parsed.Items.Add(request);
				}

				reader.ReadEndElement();
			}
			else {
				// Single form: the one request gets id 0.
				if(!reader.IsStartElement("c"))
					throw new NotSupportedException("Unsupported contents in XML channel request. Expected XML element <c />.");

				var single = Parse(reader, 0);
				single.Accept = accept;
				parsed.Items.Add(single);
			}

			return parsed;
		}

		private ChannelRequest Parse(XmlReader reader, int id) {
			// Unlike the JSON parser, a failure in CreateEndpoint is not caught here; it
			// propagates to the caller and ends the whole parse.
			var endpointName = reader.GetAttribute("n");

			var request = new ChannelRequest { Id = id.ToString(CultureInfo.InvariantCulture), EndpointName = endpointName };
			var endpoint = _endpointFactory.CreateEndpoint(endpointName);
			request.Endpoint = endpoint;

			ParseParameters(request, reader);

			// Covers the paths in ParseParameters that return without assigning, such as an empty
			// <c/>.
			if(request.Parameters == null)
				request.Parameters = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);

			return request;
		}

		private static void ParseParameters(ChannelRequest request, XmlReader reader) {
			var parameters = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);

			if(reader == null)
				return;

			// A current element other than <c> is skipped whole, and the request gets no
			// parameters from it.
			if(!reader.IsStartElement("c")) {
				reader.Skip();
				return;
			}

			// An empty <c/> has no end tag to pair with ReadStartElement and ReadEndElement, so
			// Skip moves past it.
			if(reader.IsEmptyElement) {
				reader.Skip();
				return;
			}

			reader.ReadStartElement();
			// Reading stops at the first child that is not a <p> element.
			while(reader.IsStartElement("p")) {
				var parameterName = reader.GetAttribute("n");
				Assumes.NotNull(parameterName);

				var parameter = request.Endpoint.GetParameterInfo(parameterName);
				// Retries with a lower-case first letter, so "UserId" falls back to "userId"; when
				// this retry is made, the lowered name becomes the dictionary key.
				if(parameter == null && char.IsUpper(parameterName[0])) {
					parameterName = char.ToLowerInvariant(parameterName[0]) + parameterName.Substring(1);
					parameter = request.Endpoint.GetParameterInfo(parameterName);
				}

				// Undeclared parameters are read as plain strings.
				Type valueType = parameter == null ? typeof(string) : parameter.Type;
				// Passing true makes ParseParameter consume the <p> wrapper itself, so a complex
				// value is expected as a child element inside <p>.
				parameters[parameterName] = ParseParameter(valueType, reader, true);
			}

			reader.ReadEndElement();
			request.Parameters = parameters;
		}

		private static object ParseParameter(Type type, XmlReader reader, bool forceReadEnclosingElement) {
			XmlParameterParser parser;
			bool readEndElement = true;

			if(type.IsArray)
				parser = ParseArray;
			else if(type == typeof(String))
				parser = ParseString;
			else if(type.IsEnum)
				parser = ParseEnum;
			else if(type.IsValueType)
				parser = ParseValueType;
			else {
				// The serializer reads a whole element, including its start and end tags, so
				// ParseParameter leaves them in place unless the caller forces the wrapper to be
				// consumed.
				readEndElement = false;
				parser = ParseXml;
			}

			if(forceReadEnclosingElement)
				readEndElement = true;

			// Captured before ReadStartElement moves the reader.
			bool empty = reader.IsEmptyElement;

			// On an empty element, ReadStartElement moves past it entirely, so no end element is
			// read below; on the serializer path the empty element is skipped instead.
			if(readEndElement)
				reader.ReadStartElement();

			if(empty) {
				if(!readEndElement)
					reader.Skip();
				// Empty content yields the type's default: null for references and arrays, 0 for
				// int.
				return type.GetDefaultValue();
			}

			var result = parser(type, reader);

			if(readEndElement)
				reader.ReadEndElement();

			return result;
		}

		private static object ParseArray(Type type, XmlReader reader) {
			var items = new ArrayList();
			var elementType = type.GetElementType();

			// Array content is one more element whose children are the items, and the child names
			// are not checked. Example: <p n="ids"><a><i>1</i><i>2</i></a></p> with int[] gives
			// {1, 2}, and <a/> gives an empty array.
			bool empty = reader.IsEmptyElement;

			reader.ReadStartElement();

			if(!empty) {
				while(reader.IsStartElement())
					items.Add(ParseParameter(elementType, reader, false));

				reader.ReadEndElement();
			}

			// Copied into an array of the element type, so the result is int[] rather than
			// object[].
			return items.ToArray(elementType);
		}

		private static object ParseString(Type type, XmlReader reader) {
			// Reads the text content and stops at the end tag, which ParseParameter then consumes.
			return reader.ReadContentAsString();
		}

		private static Object ParseValueType(Type type, XmlReader reader) {
			var value = XmlTools.ReadAllXml(reader, true);

			// The invariant culture matters only to the converter fallbacks in ChangeType; the
			// XmlConvert paths use XML Schema formats.
			return ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		private static Object ParseEnum(Type type, XmlReader reader) {
			var value = XmlTools.ReadAllXml(reader, true);

			// Enum.Parse is case-sensitive and accepts a member name, a numeric value, or
			// comma-separated names for flags.
			return Enum.Parse(type, value);
		}

		private static object ParseXml(Type type, XmlReader reader) {
			object item;

			if(type.GetInterface(typeof(IXmlSerializable).FullName) != null) {
				var serializable = (IXmlSerializable)ActivatorTools.CreateInstance(type, null);
				serializable.ReadXml(reader);
				item = serializable;
			}
			else {
				var serializer = GetXmlSerializer(type);
				item = serializer.Deserialize(reader);
			}

			return item;
		}

		private static Object ChangeType(String value, Type type, IFormatProvider formatProvider) {
			switch(Type.GetTypeCode(type)) {
				case TypeCode.Boolean:
					return XmlConvert.ToBoolean(value);
				case TypeCode.Byte:
					return XmlConvert.ToByte(value);
				case TypeCode.Char:
					// A Char is sent as its numeric code, so "65" gives 'A'.
					return (Char)XmlConvert.ToInt32(value);
				case TypeCode.DateTime:
					// RoundtripKind keeps the kind the text states: a trailing "Z" gives UTC, an
					// offset gives local time, and no zone gives unspecified.
					return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
				case TypeCode.Decimal:
					return XmlConvert.ToDecimal(value);
				case TypeCode.Double:
					return XmlConvert.ToDouble(value);
				case TypeCode.Int16:
					return XmlConvert.ToInt16(value);
				case TypeCode.Int32:
					return XmlConvert.ToInt32(value);
				case TypeCode.Int64:
					return XmlConvert.ToInt64(value);
				case TypeCode.SByte:
					return XmlConvert.ToSByte(value);
				case TypeCode.Single:
					return XmlConvert.ToSingle(value);
				case TypeCode.UInt16:
					return XmlConvert.ToUInt16(value);
				case TypeCode.UInt32:
					return XmlConvert.ToUInt32(value);
				case TypeCode.UInt64:
					return XmlConvert.ToUInt64(value);
			}

			// TimeSpan uses the xs:duration form, so "PT1H30M" is 90 minutes.
			if(type == typeof(TimeSpan))
				return XmlConvert.ToTimeSpan(value);
			if(type == typeof(Guid))
				return XmlConvert.ToGuid(value);
			if(type == typeof(byte[]))
				return Convert.FromBase64String(value);

			// Remaining types, such as Nullable<int>, try their TypeDescriptor converter from
			// string first and fall back to Convert.ChangeType.
			var converter = TypeDescriptor.GetConverter(type);
			if(converter.CanConvertFrom(value.GetType()))
				return converter.ConvertFrom(null, formatProvider as CultureInfo, value);

			return Convert.ChangeType(value, type, formatProvider);
		}

		private static XmlSerializer GetXmlSerializer(Type type) {
			Assumes.NotNull(type.FullName);

			XmlSerializer serializer = null;

			// Lookup and creation share the lock, so two threads asking for one type get the same
			// serializer.
			lock(_serializersLock) {
				if(_serializersByType == null)
					_serializersByType = new Dictionary<string, XmlSerializer>();
				else
					_serializersByType.TryGetValue(type.FullName, out serializer);

				if(serializer == null) {
					serializer = new XmlSerializer(type);
					_serializersByType[type.FullName] = serializer;
				}
			}

			return serializer;
		}

		private static XmlParserContext CreateXmlParserContext() {
			// Only the xsi prefix is pre-declared; any other prefix must be declared in the
			// document.
			var nsmgr = new XmlNamespaceManager(new NameTable());
			nsmgr.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");

			return new XmlParserContext(null, nsmgr, null, XmlSpace.Default);
		}
	}
}
