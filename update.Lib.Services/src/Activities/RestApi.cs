using System;
using System.Activities;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Text;
using Actional.Interceptor.SDK;
using update.Lib.External;
using update.Lib.Logging;
using update.Lib.Web.Rest;
using System.Net.Http;

namespace update.Lib.Services.Activities
{
    /// <summary>
    /// An activity that invokes a REST Api.
    /// </summary>
    public sealed class RestApi : CodeActivity<RestResponse>
    {
        private static bool itsSDKExists;

        /// <summary>
        /// The data to be transported in the Url.
        /// </summary>
        public InArgument<object> Data { get; set; }

        /// <summary>
        /// Media type of the data
        /// </summary>
        [DefaultValue("application/xml")]
        public InArgument<string> MediaType { get; set; }

        /// <summary>
        /// The Url to be invoked.
        /// </summary>
        [RequiredArgument]
        public InArgument<string> Url { get; set; }

        /// <summary>
        /// The REST method to use.
        /// </summary>
        [RequiredArgument]
        [DefaultValue("POST")]
        public InArgument<string> Method { get; set; }

        /// <summary>
        /// The HttpClient instance to use.
        /// </summary>
        public InArgument<HttpClient> HttpClient { get; set; }

        /// <summary>
        /// The SOAPAction required when invoking a SOAP API.
        /// </summary>
        public InArgument<string> SoapAction { get; set; }

        /// <summary>
        /// Method will use SOAP protocol when calling an endpoint
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> UseSoap { get; set; }

        /// <summary>
        /// Enables logging (default is false).
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> LoggingEnabled { get; set; }

        /// <summary>
        /// If set these Cookies will be sent out in the request.
        /// After invocation, response cookies will be automatically set and
        /// can be reread from this Out arg.
        /// </summary>
        public InOutArgument<string> Cookies { get; set; }

        /// <summary>
        /// If true, Basic Http Authentication (username and password) will be used.
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> UseBasicHttpAuthentication { get; set; }

        /// <summary>
        /// Username for basic authentication. Ensure "UseBasicHttpAuthentication" is set to true.
        /// </summary>
        public InArgument<string> BasicHttpUsername { get; set; }

        /// <summary>
        /// Password for basic authentication. Ensure "UseBasicHttpAuthentication" is set to true.
        /// </summary>
        public InArgument<string> BasicHttpPassword { get; set; }
        
        /// <summary>
        /// Uses Actional Software Development Kit to monitor outbound connections to an external web service host
        /// </summary>
        [DefaultValue(false)]
        public InArgument<bool> ActionalMonitoring { get; set; }

        /// <summary>
        /// Actional Contextual Information that is tracked by the Actional SDK
        /// </summary>
        public InArgument<object> ActionalCI { get; set; }

        /// <summary>
        /// Checks to see whether the Actional SDK DLLs are present in the base directory
        /// </summary>
        internal static bool SDKExists => itsSDKExists;

        static RestApi()
        {
            itsSDKExists = ActionalSdkUtil.ValidateActionalSDK(Log.Current, LogFacilities.RestApiActivity);
        }

        public static HttpClient CreateClient()
        {
            var cookieContainer = new CookieContainer();

            var handler = new HttpClientHandler()
            {
                CookieContainer = cookieContainer
            };

            return new HttpClient(handler);
        }

        /// <summary>
        /// Executes the code of this activity.
        /// </summary>
        protected override RestResponse Execute(CodeActivityContext context)
        {
            // obtain values passed as parameters
            var url = context.GetValue(Url);
            var method = context.GetValue(Method);
            var mediaType = context.GetValue(MediaType);
            var data = context.GetValue(Data);
            var httpClient = context.GetValue(HttpClient);
            var useSoap = context.GetValue(UseSoap);
            var soapAction = context.GetValue(SoapAction);
            var soapData = data as string;
            var loggingEnabled = context.GetValue(LoggingEnabled);
            var cookies = context.GetValue(Cookies);
            var useBasicHttpAuthentication = context.GetValue(UseBasicHttpAuthentication);
            var basicHttpUsername = context.GetValue(BasicHttpUsername) ?? string.Empty;
            var basicHttpPassword = context.GetValue(BasicHttpPassword) ?? string.Empty;
            var actionalMonitoring = context.GetValue(ActionalMonitoring);

            if (loggingEnabled)
            {
                Log.Current.Info(LogFacilities.RestApiActivity, "Parameters:");
                Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "Url: {0}", url));
                Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "MediaType: {0}", mediaType));
                Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "Data (as string): {0}", soapData ?? "[no_data]"));
                Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "UseSoap: {0}", useSoap));
                Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "SoapAction: {0}", soapAction));
                Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "Cookies: {0}", cookies ?? "[empty]"));
            }

            RestResponse result = null;

            try
            {
                // Actional monitoring
                if (SDKExists && actionalMonitoring)
                {
                    context.SetValue(ActionalCI, ActionalWFFInterceptor.BeforeClientCall(url, soapData, mediaType, basicHttpUsername));
                }

                if (useSoap && !string.IsNullOrWhiteSpace(soapAction) && soapData != null)
                {
                    if (loggingEnabled)
                    {
                        Log.Current.Info(LogFacilities.RestApiActivity, "Sending SOAP message");
                    }

                    // invoke a SOAP endpoint
                    using (var webClient = new WebClient())
                    {
                        webClient.Headers.Add("Content-Type", mediaType);
                        webClient.Headers.Add("SOAPAction", soapAction);

                        if (!string.IsNullOrEmpty(cookies))
                        {
                            webClient.Headers.Add(HttpRequestHeader.Cookie, cookies);
                        }

                        if (useBasicHttpAuthentication)
                        {
                            var usernamePasswordString = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(basicHttpUsername + ":" + basicHttpPassword));
                            webClient.Headers.Add("Authorization", "Basic " + usernamePasswordString);
                        }

                        // Actional monitoring
                        if (SDKExists && actionalMonitoring)
                        {
                            ActionalWFFInterceptor.BeforeSoapClientPost(context.GetValue(ActionalCI), webClient.Headers, soapData);
                        }

                        // Upload the input string using the HTTP 1.0 POST method.
                        var responseStr = webClient.UploadString(new Uri(url), soapData);

                        if (loggingEnabled)
                        {
                            Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "Response:\n\r {0}", responseStr));
                        }

                        cookies = webClient.ResponseHeaders.Get("Set-Cookie");

                        if (loggingEnabled)
                        {
                            Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "Cookies retrieved: {0}", cookies));
                        }

                        if (!string.IsNullOrEmpty(cookies))
                        {
                            Cookies.Set(context, cookies);
                        }

                        result = new RestResponse
                        {
                            Data = responseStr,
                            MediaType = mediaType
                        };

                        return result;
                    }
                }

                if (loggingEnabled)
                {
                    Log.Current.Info(LogFacilities.RestApiActivity, "Sending request.");
                }

                var request = new RestRequest
                {
                    MediaType = mediaType,
                    Data = data
                };

                var client = new update.Lib.Web.Rest.RestApi(url, httpClient);

                if (!string.IsNullOrEmpty(cookies))
                {
                    client.Headers.Add("Cookie", cookies);
                }

                if (useBasicHttpAuthentication)
                {
                    var usernamePasswordString = Convert.ToBase64String(Encoding.GetEncoding("ISO-8859-1").GetBytes(basicHttpUsername + ":" + basicHttpPassword));
                    client.Headers.Add("Authorization", "Basic " + usernamePasswordString);
                }

                // Actional monitoring
                if (SDKExists && actionalMonitoring)
                {
                    ActionalWFFInterceptor.BeforeRestClientPost(context.GetValue(ActionalCI), client.Headers);
                }

                switch ((method ?? "POST").ToUpperInvariant())
                {
                    case "GET":
                        result = client.Get(string.Empty, data);
                        break;
                    case "PUT":
                        result = client.Put(string.Empty, request);
                        break;
                    case "DELETE":
                        result = client.Delete(string.Empty, data);
                        break;
                    default:
                        result = client.Post(string.Empty, request);
                        break;
                }

                if (result.Message.Headers.TryGetValues("Set-Cookie", out var setCookies))
                {
                    Cookies.Set(context, string.Join(",", setCookies));
                }

                if (loggingEnabled)
                {
                    Log.Current.Info(LogFacilities.RestApiActivity, string.Format(CultureInfo.InvariantCulture, "Response: {0}", result));
                }

                return result;
            }
            finally
            {
                if (SDKExists && actionalMonitoring)
                {
                    ActionalWFFInterceptor.AfterClientCall(context.GetValue(ActionalCI), result);
                    context.SetValue(ActionalCI, null);
                }
            }
        }
    }
}
