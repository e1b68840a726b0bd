namespace Belnevo.Lib.OAuth2.Contract.Interface
{
    public interface IOAuth2Provider
    {
        /// <summary>
        /// When withHandShakeSecret is true, the token is tied to a user key carrying a handshake
        /// secret.
        /// </summary>
        Token GetAuthorizationToken(TokenRequest tokenRequest, bool withHandShakeSecret);

        /// <summary>
        /// Gets the access if the access token has valid scope.
        /// </summary>
        /// <param name="accessRequest">The access request information.</param>
        bool GetAccess(AccessRequest accessRequest);

        /// <summary>
        /// Gets access to the session if the access token has valid scope
        /// </summary>
        bool GetSessionAccess(AccessRequest accessRequest);

        /// <summary>
        /// Determines whether the specified access request is expired.
        /// </summary>
        /// <param name="accessRequest">The access request.</param>
        /// <returns>
        ///   <c>true</c> if the specified access request is expired; otherwise, <c>false</c>.
        /// </returns>
        bool IsExpired(AccessRequest accessRequest);


        /// <summary>
        /// Uses the refresh token carried in the access request to issue a new token.
        /// </summary>
        Token RefreshAuthorizationToken(AccessRequest accessRequest);
    }
}
