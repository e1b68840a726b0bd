/*
 * Holds a secret value with an optional description and expiry timestamp.
 */
using System;

namespace Belnevo.Lib.OAuth2.Contract
{
    public class Secret
    {
        public Secret()
        {
        }

        /// <summary>
        /// Description is left null, and expiration defaults to null when omitted.
        /// </summary>
        public Secret(string value, DateTimeOffset? expiration = null)
        {
            Value = value;
            Expiration = expiration;
        }

        public string Description { get; set; }
        public DateTimeOffset? Expiration { get; set; }
        
        public string Value { get; set; }
    }
}
