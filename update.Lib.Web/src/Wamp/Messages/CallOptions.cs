namespace update.Lib.Web.Wamp.Messages
{
    /// <summary>
    /// Defines the <see cref="CallOptions" />
    /// </summary>
    public class CallOptions
    {
        /// <summary>
        /// Gets or sets a unique identifier used by the Web client.
        /// </summary>
        public string WebUniqueIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the oAuth2 client identifier.
        /// </summary>
        /// <value>The o authentication2 client identifier.</value>
        public string OAuth2ClientId { get; set; }

        /// <summary>
        /// Gets or sets the oAuth 2 secret.
        /// </summary>
        /// <value>The o authentication2 secret.</value>
        public string OAuth2Secret { get; set; }

        /// <summary>
        /// Gets or sets an oAuth2 access token.
        /// </summary>
        /// <value>The o authentication2 access token.</value>
        public string OAuth2AccessToken { get; set; }

        /// <summary>
        /// Gets or sets an oAuth2 expires in data string.
        /// </summary>
        /// <value>The o authentication2 expires in.</value>
        public string OAuth2ExpiresIn { get; set; }

        /// <summary>
        /// Gets or sets an oAuth2 refresh token.
        /// </summary>
        /// <value>The o authentication2 refresh token.</value>
        public string OAuth2RefreshToken { get; set; }

        /// <summary>
        /// Gets or sets the type of the oAuth2 token.
        /// </summary>
        /// <value>The o authentication2 type of the token.</value>
        public string OAuth2TokenType { get; set; }

        /// <summary>
        /// Gets or sets the signature.
        /// </summary>
        /// <value>The signature.</value>
        public string Signature { get; set; }

        /// <summary>
        /// Gets or sets the expiration timestamp.
        /// </summary>
        /// <value>The expiration timestamp as string because of the WAMP protocoll in JSON messaging.</value>
        public string ExpirationTimestamp { get; set; }
    }
}
