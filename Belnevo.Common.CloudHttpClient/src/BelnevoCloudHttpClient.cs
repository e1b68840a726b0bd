namespace Belnevo.Common.CloudHttpClient
{
    using System;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Http.Formatting;
    using System.Threading.Tasks;

    /// <summary>
    ///     Base Client for communicating with cloud restapi services
    /// </summary>
    public class BelnevoCloudHttpClient : IDisposable
    {
        /// <summary>
        /// The HTTP Client
        /// </summary>
        private readonly HttpClient httpClient;

        /// <summary>
        /// The service endpoint
        /// </summary>
        private readonly string serviceEndpoint;

        /// <summary>
        /// The connection timeout
        /// </summary>
        private readonly TimeSpan connectionTimeout;

        /// <summary>
        /// Initializes a new instance of the <see cref="BelnevoCloudHttpClient"/> class.
        /// </summary>
        /// <param name="serviceEndpoint">The service endpoint.</param>
        /// <param name="connectionTimeout">The connection timeout.</param>
        public BelnevoCloudHttpClient(string serviceEndpoint, TimeSpan connectionTimeout = default(TimeSpan))
        {
            // A zero TimeSpan, passed or defaulted, means 300 seconds. A negative value is kept.
            this.connectionTimeout = connectionTimeout != default(TimeSpan) ? connectionTimeout : TimeSpan.FromSeconds(300.0);

            // The trailing slash keeps the last path segment of the endpoint when relative URIs
            // are resolved. A null endpoint throws here.
            this.serviceEndpoint = serviceEndpoint.EndsWith("/") ?
                serviceEndpoint : $"{serviceEndpoint}/";

            // The same timeout bounds each read or write and the 100-Continue wait, as well as the
            // whole request.
            var handler = new WebRequestHandler
            {
                ReadWriteTimeout = (int)this.connectionTimeout.TotalMilliseconds,
                ContinueTimeout = this.connectionTimeout
            };

            httpClient = new HttpClient(handler)
            {
                Timeout = this.connectionTimeout,
                BaseAddress = new Uri(this.serviceEndpoint)
            };

            // Every request from this client asks for JSON only.
            httpClient.DefaultRequestHeaders.Accept.Clear();
            httpClient.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// Gets the HTTP client.
        /// </summary>
        /// <value>
        /// The HTTP client.
        /// </value>
        protected HttpClient HttpClient => httpClient;

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Disposing the client also disposes the handler, so no request can be sent
            // afterwards.
            this.httpClient.Dispose();
        }

        /// <summary>
        /// Sends a Post request.
        /// </summary>
        /// <typeparam name="T">T type for result</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="args">The args.</param>
        /// <returns>T result type</returns>
        public virtual async Task<T> Post<T>(string uri, object args)
        {
            return await ProcessResponse<T>(
                await this.httpClient.PostAsJsonAsync(uri, args));
        }

        /// <summary>
        /// Sends a Put request.
        /// </summary>
        /// <typeparam name="T">T type for result</typeparam>
        /// <param name="uri">The URI.</param>
        /// <param name="args">The args.</param>
        /// <returns>T result type</returns>
        public virtual async Task<T> Put<T>(string uri, object args)
        {
            return await ProcessResponse<T>(
                await this.httpClient.PutAsJsonAsync(uri, args));
        }

        /// <summary>
        /// Sends a Get request.
        /// </summary>
        /// <typeparam name="T">T type for result</typeparam>
        /// <param name="uri">The URI.</param>
        /// <returns>T result type</returns>
        public virtual async Task<T> Get<T>(string uri)
        {
            return await ProcessResponse<T>(
                await this.httpClient.GetAsync(uri));
        }

        /// <summary>
        /// Processes the response.
        /// </summary>
        /// <typeparam name="T">T type for result</typeparam>
        /// <param name="response">The response.</param>
        /// <returns>T type.</returns>
        private static async Task<T> ProcessResponse<T>(HttpResponseMessage response)
        {
            if (response.IsSuccessStatusCode)
            {
                // ReadAsAsync uses the default formatters. A success body that is empty or not in
                // a supported media type can throw here.
                return await response.Content.ReadAsAsync<T>();
            }
            
            // Any non-success status yields default(T), which is null for reference types and zero
            // for value types. Callers cannot tell this apart from a successful empty or zero
            // body. The response is not disposed.
            return default(T);
        }
    }
}
