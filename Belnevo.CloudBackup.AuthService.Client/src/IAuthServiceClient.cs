using System;
using System.Threading.Tasks;
using Belnevo.CloudBackup.AuthService.Interoperation.Contract;

namespace Belnevo.CloudBackup.AuthService.Client
{
    /// <summary>
    /// Interface for implementing a client to the auth service. We have a default pre-built one called
    /// AuthServiceClient that uses HttpClient, and it is probably what you want to use, but if you
    /// want to implement this interface and change how it works, that is also possible.
    /// </summary>
    public interface IAuthServiceClient 
    {

        #region Shared Security Credentials Logic
        
        /// <summary>
        /// The security token is not thread safe, nor is an operation that is calling ValidateSecurityToken
        /// and calling out to the backup service, and possibly calling RequestSecurityToken, and calling
        /// back to the backup service and then possibly re-calling ValidateSecurityToken. Without either inter-process
        /// or intra-process communication, including remoting, COM, globally available static, or even file system
        /// based, shared state, COM+, etc..., you are not going to be able to share a security token with multiple
        /// downloader process running for a single customer. The job creation of download process could do what is
        /// required to provide this shared state or security communication pipeline for the customer. To provide a
        /// low complexity way of doing this, we provide a set of objects with properties and thread safe access to
        /// those properties for passing the properly configured and authenticated object to all downloader processes
        /// running for a customer.
        /// IMPORTANT: Be sure to lock the lock object if accessing any of the shared credential information.
        /// </summary>
        string SharedSecurityToken { get; set; }
        /// <summary>
        /// Nullable so that "no client id yet" is distinct from any real id. Set it together with
        /// SharedSecurityToken under SharedLock, since validation needs both from the same
        /// RequestSecurityToken call.
        /// </summary>
        long? SharedClientId { get; set; }
        /// <summary>
        /// Read and write this with the token and client id inside one lock block, so no process
        /// sees a new token paired with an old expiry.
        /// </summary>
        DateTime SharedTokenExpiration { get; set; }
        /// <summary>
        /// Callers must lock this same object for every read or write of the three shared members.
        /// The members do no locking themselves, so a single unlocked access can let one process
        /// see a partly updated login.
        /// </summary>
        object SharedLock { get; }

        #endregion

        /// <summary>
        /// Request a token.
        /// </summary>
        /// <param name="serialNumber">Customer serial number</param>
        /// <returns>null if not a valid customer, otherwise associated customer id and the token</returns>
        CrmSerialAuthenticationDto RequestSecurityToken(string serialNumber);

        /// <summary>
        /// Ask if a given token is valid
        /// </summary>
        /// <param name="request">Token object from RequestSecurityToken and the client id from same call</param>
        /// <returns>Validity object with prompt telling client what to do</returns>
        CrmSecurityValidationDto ValidateSecurityToken(CrmTokenValidityRequestDto request);

        /// <summary>
        /// Request a token.
        /// </summary>
        /// <param name="serialNumber">Customer serial number</param>
        /// <returns>null if not a valid customer, otherwise associated customer id and the token</returns>
        Task<CrmSerialAuthenticationDto> RequestSecurityTokenAsync(string serialNumber);

        /// <summary>
        /// Ask if a given token is valid
        /// </summary>
        /// <param name="request">Token object from RequestSecurityToken and the client id from same call</param>
        /// <returns>Validity object with prompt telling client what to do</returns>
        Task<CrmSecurityValidationDto> ValidateSecurityTokenAsync(CrmTokenValidityRequestDto request);
    }
}
