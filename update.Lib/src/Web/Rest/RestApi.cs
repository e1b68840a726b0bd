/*
 * Wraps an HttpClient so that callers can send REST requests with a base endpoint, a relative path
 * and optional query or body objects. Get and Delete turn a query object into URL parameters and
 * send no body. Put and Post wrap an object in a RestRequest unless they are given one. Every verb
 * goes through Request, which builds the body from the request data, copies headers onto an
 * HttpRequestMessage, waits synchronously for the response and reads its body as a string into a
 * RestResponse.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using update.Lib.Contracts.Annotations;

namespace update.Lib.Web.Rest
{
    /// <summary>
    /// Lightweight API for making REST HTTP requests.
    /// </summary>

    public class RestApi
    {
        /// <summary>
        /// Shared by every request built by BuildRequest, and used by Request when a RestRequest
        /// carries no headers of its own, so changes here affect all later calls.
        /// </summary>
        readonly NameValueCollection _headers;
        HttpClient _client;

        public RestApi(string endpoint) : this(endpoint, null) {}

        public RestApi([NotNull] string endpoint, HttpClient client)
        {
            if (endpoint == null) 
                throw new ArgumentNullException("endpoint");

            Endpoint = endpoint;
            Encoding = Encoding.UTF8;
            // A null client makes the instance create and own its own HttpClient; a passed-in
            // client is used as is.
            Client = client ?? new HttpClient();
            _headers = new NameValueCollection();
        }

        /// <summary>
        /// Gets a collection of headers that will be sent with each request.
        /// </summary>
       
        public NameValueCollection Headers
        {
            get { return _headers; }
        }

        /// <summary>
        /// Gets or sets the <see cref="HttpClient"/> used to send requests.
        /// </summary>
        
        public HttpClient Client
        {
            get { return _client; }
            set { _client = value; }
        }

        /// <summary>
        /// Gets the base API end point as specified when the API object was constructed.
        /// </summary>

        public string Endpoint { get; private set; }

        /// <summary>
        /// The encoding used to compose HTTP requests.
        /// The default is <see cref="Encoding.UTF8"/>.
        /// </summary>
        
        public Encoding Encoding { get; set; }

        /// <summary>
        /// Makes an HTTP GET request.
        /// </summary>
        
        public RestResponse Get(string path, object query = null)
        {
            // The query object only shapes the URL; BuildRequest() has no data, so
            // BuildHttpContent returns null and no body is sent.
            return Request(BuildUrl(path, query), "GET", BuildRequest());
        }

        /// <summary>
        /// Makes an HTTP PUT request.
        /// </summary>
        
        public RestResponse Put(string path, RestRequest request)
        {
            return Request(BuildUrl(path), "PUT", request);
        }

        /// <summary>
        /// Makes an HTTP PUT request.
        /// </summary>
        
        public RestResponse Put(string path, object data)
        {
            // The object becomes the Data of a new RestRequest that carries the shared Headers and
            // no explicit media type.
            return Put(path, BuildRequest(data));
        }

        /// <summary>
        /// Makes an HTTP POST request.
        /// </summary>
        
        public RestResponse Post(string path, RestRequest request)
        {
            return Request(BuildUrl(path), "POST", request);
        }

        /// <summary>
        /// Makes an HTTP POST request.
        /// </summary>
        
        public RestResponse Post(string path, object data)
        {
            return Post(path, BuildRequest(data));
        }

        /// <summary>
        /// Makes an HTTP DELETE request.
        /// </summary>
        
        public RestResponse Delete(string path, object query = null)
        {
            return Request(BuildUrl(path, query), "DELETE", BuildRequest());
        }

        /// <summary>
        /// Case-insensitive, so "get" and "GET" both resolve; a verb missing from this table makes
        /// ToHttpMethod throw KeyNotFoundException.
        /// </summary>
        static readonly IDictionary<string, HttpMethod> _httpMethods = 
            new Dictionary<string, HttpMethod>(StringComparer.OrdinalIgnoreCase)
            {
                { "GET", HttpMethod.Get },
                { "POST", HttpMethod.Post },
                { "PUT", HttpMethod.Put },
                { "DELETE", HttpMethod.Delete },
                { "HEAD", HttpMethod.Head },
                { "OPTIONS", HttpMethod.Options },
                { "TRACE", HttpMethod.Trace },
            };

        RestResponse Request(string url, string method, RestRequest request)
        {
            var content = BuildHttpContent(request);
            // Per-request headers replace the shared collection entirely rather than being merged
            // with it.
            var headers = request.Headers ?? Headers;
            var httpRequest = BuildHttpRequest(url, method, headers, content);
            // Reading Result blocks the calling thread until the response has arrived.
            return BuildRestResponse(_client.SendAsync(httpRequest).Result);
        }

        /// <summary>
        /// For example, an endpoint and path are joined by UriTools.Combine, and the formatted
        /// parameters of queryObject are then appended to that URL.
        /// </summary>
        string BuildUrl(string path, object queryObject = null)
        {
            var url1 = UriTools.Combine(Endpoint, path);
            var parameters = UriTools.FormatParameters(queryObject);
            return UriTools.CombineWithParameters(url1, parameters);
        }
        
        RestRequest BuildRequest(object data = null)
        {
            // Headers is the same collection object, not a copy.
            return new RestRequest { Data = data, Headers = Headers };
        }

        /// <summary>
        /// Chooses the body form in order: an HttpContent is passed through, a Stream is wrapped,
        /// then JSON, XML or form media types convert the data before the string and byte array
        /// checks. A null request or null data gives no body.
        /// </summary>
        static HttpContent BuildHttpContent(RestRequest request)
        {
            if (request == null) return null;

            var data = request.Data;

            if (data == null) return null;

            var httpContent = data as HttpContent; 

            if (httpContent != null) return httpContent;

            var stream = data as Stream;

            if (stream != null) return new StreamContent(stream);

            var mediaType = request.MediaType;

            // The media type decides the conversion. Data with any other media type is left as it
            // is, so a plain string is still sent as text.
            if (MimeTypes.IsJson(mediaType)) 
            {
                data = RestConvert.ToJson(data);
            }
            else if (MimeTypes.IsXml(mediaType)) 
            {
                data = RestConvert.ToXml(data);
            }
            else if (string.CompareOrdinal(mediaType, "application/x-www-form-urlencoded") == 0)
            {
                data = RestConvert.ToUrlEncoded(data);
            }

            var text = data as string;

            // The request's Encoding and MediaType set the charset and Content-Type of the body.
            if (text != null)
                return new StringContent(text, request.Encoding, mediaType);

            var bytes = data as byte[];

            // Byte arrays are sent without a Content-Type header.
            if (bytes != null) 
                return new ByteArrayContent(bytes);

            // Reached for any other data, including objects whose media type had no conversion.
            throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Type '{0}' is not supported as a body of a REST API request. Supported are HttpContent, streams, byte[], string or if 'MediaType' is set to 'application/json' or 'application/xml' any JSON/XML serializable object.", data.GetType().Name));
        }

        static HttpRequestMessage BuildHttpRequest(string url, string method, NameValueCollection headers, HttpContent content)
        {
            var httpRequest = new HttpRequestMessage { RequestUri = new Uri(url) };
            
            if (headers != null) 
            {
                foreach (var name in headers.AllKeys) 
                {
                    // NameValueCollection joins several values stored under one name into a single
                    // comma-separated string.
                    var value = headers[name];
                    httpRequest.Headers.Add(name, value); 
                }
            }
            
            httpRequest.Method = ToHttpMethod(method);
            httpRequest.Content = content;
            return httpRequest;
        }

        static RestResponse BuildRestResponse(HttpResponseMessage response)
        {
            // The whole body is buffered as text, with the same blocking wait as in Request.
            var data = response.Content != null ? response.Content.ReadAsStringAsync().Result : null;
            // Only the bare media type is kept (for example "application/json"), without the
            // charset parameter.
            var mediaType = response.Content == null || response.Content.Headers.ContentType == null ? null : response.Content.Headers.ContentType.MediaType;
            return new RestResponse { MediaType = mediaType, Data = data, Message = response };
        }

        private static HttpMethod ToHttpMethod(string method)
        {
            return _httpMethods[method];
        }
    }   
}
