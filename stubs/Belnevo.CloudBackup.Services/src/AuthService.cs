// Stand-in for the cloud auth service (HTTP JSON, POST api/CrmAuth/RequestSecurityToken and ValidateSecurityToken).
// Issues tokens for the customer serial numbers it is given and checks them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Belnevo.CloudBackup.AuthService.Interoperation.Contract;
using Newtonsoft.Json;

namespace Belnevo.CloudBackup.Services
{
    public class AuthService : IDisposable
    {
        private readonly Dictionary<string, CrmSerialAuthenticationDto> customers = new Dictionary<string, CrmSerialAuthenticationDto>();
        private readonly Dictionary<string, Tuple<long, DateTime>> tokens = new Dictionary<string, Tuple<long, DateTime>>();
        private readonly HttpListener listener = new HttpListener();
        private readonly TimeSpan tokenLifetime;

        /// <param name="prefix">For example http://127.0.0.1:8090/AuthService/</param>
        public AuthService(string prefix, TimeSpan tokenLifetime)
        {
            this.tokenLifetime = tokenLifetime;
            listener.Prefixes.Add(prefix);
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        /// <summary>Registers a customer: its serial number, id, and whether its licence includes cloud backup.</summary>
        public void AddCustomer(string serialNumber, long clientId, bool canAccessCloudBackup)
        {
            lock (customers) customers[serialNumber] = new CrmSerialAuthenticationDto { ClientId = clientId, CanAccessCloudBackup = canAccessCloudBackup };
        }

        /// <summary>The client id a valid, unexpired token was issued to, or null.</summary>
        public long? ClientOf(string token)
        {
            lock (customers)
            {
                Tuple<long, DateTime> t;
                return token != null && tokens.TryGetValue(token, out t) && t.Item2 > DateTime.UtcNow ? t.Item1 : (long?)null;
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext context;
            try { context = listener.EndGetContext(ar); listener.BeginGetContext(OnRequest, null); }
            catch (ObjectDisposedException) { return; }
            catch (HttpListenerException) { return; }

            object answer = null;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var path = context.Request.Url.AbsolutePath;
            if (context.Request.HttpMethod == "POST" && path.EndsWith("/api/CrmAuth/RequestSecurityToken")) answer = RequestSecurityToken(JsonConvert.DeserializeObject<string>(body));
            else if (context.Request.HttpMethod == "POST" && path.EndsWith("/api/CrmAuth/ValidateSecurityToken")) answer = Validate(JsonConvert.DeserializeObject<CrmTokenValidityRequestDto>(body));

            context.Response.StatusCode = answer == null ? 404 : 200;
            if (answer != null)
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }

            context.Response.Close();
        }

        private CrmSerialAuthenticationDto RequestSecurityToken(string serialNumber)
        {
            lock (customers)
            {
                CrmSerialAuthenticationDto customer;
                if (serialNumber == null || !customers.TryGetValue(serialNumber, out customer)) return null;
                var answer = new CrmSerialAuthenticationDto { ClientId = customer.ClientId, CanAccessCloudBackup = customer.CanAccessCloudBackup };
                if (customer.CanAccessCloudBackup)
                {
                    answer.SecurityToken = Convert.ToBase64String(Guid.NewGuid().ToByteArray()) + Convert.ToBase64String(Guid.NewGuid().ToByteArray());
                    tokens[answer.SecurityToken] = Tuple.Create(customer.ClientId, DateTime.UtcNow + tokenLifetime);
                }

                return answer;
            }
        }

        private CrmSecurityValidationDto Validate(CrmTokenValidityRequestDto request)
        {
            return request == null ? null : new CrmSecurityValidationDto { IsValid = ClientOf(request.SecurityToken) == request.ClientId };
        }
    }
}
