using System;

namespace Belnevo.Lib.OAuth2.Contract.Exceptions
{
    /// <summary>
    /// An OAuth2 error such as "invalid_client", with its description.
    /// </summary>
    public class OAuth2Exception : Exception
    {
        public OAuth2Exception(string error, string errorDescription, string errorUri, string state)
            : base(string.Format("{0}: {1}", error, errorDescription))
        {
        }
    }
}
