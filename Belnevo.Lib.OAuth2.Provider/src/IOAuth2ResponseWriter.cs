/*
 * Declares one contract: write an OAuth2Response together with a dictionary of named parameter
 * values.
 */
using System.Collections.Generic;
using Belnevo.Lib.OAuth2.Contract;
using Newtonsoft.Json;

namespace Belnevo.Lib.OAuth2.Provider
{
    public interface IOAuth2ResponseWriter
    {
        void Write(OAuth2Response message, IDictionary<string, object> parameters);
    }
}
