namespace Belnevo.CloudBackup.AuthService.Interoperation.Contract
{
    /// <summary>
    /// Body of api/CrmAuth/ValidateSecurityToken: the token and client id from one RequestSecurityToken answer.
    /// </summary>
    public class CrmTokenValidityRequestDto
    {
        public long ClientId { get; set; }

        public string SecurityToken { get; set; }
    }
}
