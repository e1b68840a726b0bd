namespace Belnevo.CloudBackup.AuthService.Interoperation.Contract
{
    /// <summary>
    /// Answer of api/CrmAuth/RequestSecurityToken: the customer id tied to the serial number and the token.
    /// </summary>
    public class CrmSerialAuthenticationDto
    {
        public long ClientId { get; set; }

        public string SecurityToken { get; set; }

        public bool CanAccessCloudBackup { get; set; }
    }
}
