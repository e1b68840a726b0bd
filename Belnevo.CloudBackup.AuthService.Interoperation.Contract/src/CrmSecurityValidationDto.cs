namespace Belnevo.CloudBackup.AuthService.Interoperation.Contract
{
    /// <summary>
    /// Answer of api/CrmAuth/ValidateSecurityToken; a token that is not valid must be requested again.
    /// </summary>
    public class CrmSecurityValidationDto
    {
        public bool IsValid { get; set; }
    }
}
