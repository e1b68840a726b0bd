/*
 * Calls a CRM server's administration web API over HTTP with JSON bodies, keeping one
 * CookieContainer for every request so that cookies set by the login response in Authenticate are
 * sent along with later calls such as GetFields.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using update.Crm.Core.Contracts;

namespace update.Configuration.Designer.Lib
{
    public class CrmAdministrationClient
    {
        private readonly CookieContainer cookies;
        private readonly string crmEndpoint;
        private readonly bool isAuthenticated;

        public CrmAdministrationClient(string crmEndpoint)
        {
            this.crmEndpoint = crmEndpoint;
            cookies = new CookieContainer();
            isAuthenticated = false;
        }

        public HttpStatusCode Authenticate(string username, string password)
        {
            if (this.isAuthenticated)
            {
                return HttpStatusCode.OK;
            }
            var request = (HttpWebRequest)WebRequest.Create($"{this.crmEndpoint}/api/authentication/login");
            request.CookieContainer = this.cookies;
            request.Method = "POST";
            request.ContentType = "application/json";
            using (var body = new StreamWriter(request.GetRequestStream()))
            {
                // The body is a JSON array holding one object with UserName and Password; null
                // credentials are sent as empty strings.
                body.Write(JsonConvert.SerializeObject(new[] { new { UserName = username ?? string.Empty, Password = password ?? string.Empty } }));
            }
            // GetResponse throws WebException for error status codes such as 401, so a returned
            // code is normally a success code.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                return response.StatusCode;
            }
        }

        public DataModelField[] GetFields(string infoAreaId)
        {
            var request = WebRequest.CreateHttp($"{this.crmEndpoint}/api/administration/get-fields");
            request.CookieContainer = this.cookies;
            request.Method = "POST";
            request.ContentType = "application/json";
            using (var body = new StreamWriter(request.GetRequestStream()))
            {
                // The info area id is sent as a one-element JSON array.
                body.Write(JsonConvert.SerializeObject(new[] { infoAreaId }));
            }
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                var stream = response.GetResponseStream();
                // A missing response stream yields null rather than an empty array.
                if (stream == null)
                {
                    return null;
                }
                using (var reader = new StreamReader(stream))
                {
                    // The whole response body is read and deserialized as an array of
                    // DataModelField.
                    return JsonConvert.DeserializeObject<DataModelField[]>(reader.ReadToEnd());
                }
            }
        }
    }
}
