using System;
using System.Threading.Tasks;
using Belnevo.Common.CloudHttpClient;
using Belnevo.CloudBackup.AuthService.Interoperation.Contract;

namespace Belnevo.CloudBackup.AuthService.Client
{
    /// <summary>
    /// The types implementing the client to the auth service
    /// </summary>
    public class AuthServiceClient : IAuthServiceClient
    {
        #region Private Fields
        
        /// <summary>
        /// Stored with a trailing slash so the relative paths "api/CrmAuth/..." are appended below
        /// it rather than replacing its last segment.
        /// </summary>
        private readonly string serviceUri;
        private readonly double timeoutSeconds;

        #endregion

        #region Shared Security Credentials Logic

        /// <summary>
        /// MinValue marks the token as already expired, so a fresh instance reads as having no
        /// usable login until a token is stored.
        /// </summary>
        public DateTime SharedTokenExpiration { get; set; } = DateTime.MinValue;


        /// <summary>
        /// Using this lock is required when reading or updating any of the
        /// shared fields for things like client id and authentication tokens
        /// and associated data like expiration.
        /// </summary>
        public object SharedLock { get; } = new object();


        #endregion

        public AuthServiceClient(string serviceUri, double timeoutSeconds = 300.0)
        {
            this.timeoutSeconds = timeoutSeconds;
            this.serviceUri = serviceUri.EndsWith("/") ? serviceUri : $"{serviceUri}/";
        }

        #region Public Properties
        
        public string SharedSecurityToken { get; set; }
        public long? SharedClientId { get; set; }


        #endregion

        #region Public Methods



        /// <summary>
        /// Request a token.
        /// </summary>
        /// <param name="serialNumber">Customer serial number</param>
        /// <returns>null if not a valid customer, otherwise associated customer id and the token</returns>
        public CrmSerialAuthenticationDto RequestSecurityToken(string serialNumber)
        {
            // Blocks on the async call. Any failure surfaces as an AggregateException rather than
            // the original exception type.
            return RequestSecurityTokenAsync(serialNumber).Result;
        }


        /// <summary>
        /// Ask if a given token is valid
        /// </summary>
        /// <param name="request">Token object from RequestSecurityToken and the client id from same call</param>
        /// <returns>Validity object with prompt telling client what to do</returns>
        public CrmSecurityValidationDto ValidateSecurityToken(CrmTokenValidityRequestDto request)
        {
            return ValidateSecurityTokenAsync(request).Result;
        }

        /// <summary>
        /// Request a token.
        /// </summary>
        /// <param name="serialNumber">Customer serial number</param>
        /// <returns>null if not a valid customer, otherwise associated customer id and the token</returns>
        public async Task<CrmSerialAuthenticationDto> RequestSecurityTokenAsync(string serialNumber)
        {
            // A new HTTP client is created and disposed per call, so no connection state is shared
            // between requests.
            using (var client = new BelnevoCloudHttpClient(serviceUri, TimeSpan.FromSeconds(timeoutSeconds)))
            {
                return await client.Post<CrmSerialAuthenticationDto>("api/CrmAuth/RequestSecurityToken", serialNumber);
            }
            
        }

        /// <summary>
        /// Ask if a given token is valid
        /// </summary>
        /// <param name="request">Token object from RequestSecurityToken and the client id from same call</param>
        /// <returns>Validity object with prompt telling client what to do</returns>
        public async Task<CrmSecurityValidationDto> ValidateSecurityTokenAsync(CrmTokenValidityRequestDto request)
        {
            using (var client = new BelnevoCloudHttpClient(serviceUri, TimeSpan.FromSeconds(timeoutSeconds)))
            {
                return await client.Post<CrmSecurityValidationDto>("api/CrmAuth/ValidateSecurityToken", request);
            }
        }



        #endregion
    }

}
