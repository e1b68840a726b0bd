namespace Belnevo.Lib.OAuth2.Provider
{
    /// <summary>
    /// The response that an IOAuth2ResponseWriter fills.
    /// </summary>
    public class OAuth2Response
    {
        public string Body { get; set; }
    }
}
