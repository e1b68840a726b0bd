/*
 * Writes OAuth2 response parameters into the message body as URL-encoded pairs. Write hands the
 * dictionary to ToQueryString and then drops the leading "?" that ToQueryString adds. Empty or
 * null parameters give an empty body.
 */
namespace Belnevo.Lib.OAuth2.Provider
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;

    public class UrlEncodedBodyOAuth2ResponseWriter : IOAuth2ResponseWriter
    {
        public void Write(OAuth2Response message, IDictionary<string, object> parameters)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }

            // A null dictionary is treated as having no parameters, not as an error.
            if (parameters == null)
            {
                message.Body = string.Empty;
                return;
            }

            var strQueryString = this.ToQueryString(parameters);
            // When every pair is skipped, the builder stays empty and the body ends up as an empty
            // string.
            if (strQueryString.StartsWith("?"))
            {
                strQueryString = strQueryString.Substring(1);
            }

            message.Body = strQueryString;
        }

        private string ToQueryString(IDictionary<string, object> dictionary)
        {
            StringBuilder builder = new StringBuilder();
            int writtenPairs = 0;
            foreach (KeyValuePair<string, object> pair in dictionary)
            {
                // A pair is dropped if its key is blank or its value's ToString is blank. For
                // example, {a:"1", b:" ", c:"x y"} yields "?a=1&c=x+y".
                if (pair.Key == null || pair.Value == null || string.IsNullOrWhiteSpace(pair.Key) || string.IsNullOrWhiteSpace(pair.Value.ToString()))
                {
                    continue;
                }

                // The separator depends on the count of pairs already written, not on the loop
                // position, so skipped entries never produce a stray "&".
                if (writtenPairs == 0)
                {
                    builder.Append("?");
                }
                else
                {
                    builder.Append("&");
                }

                builder.AppendFormat("{0}={1}", HttpUtility.UrlEncode(pair.Key), HttpUtility.UrlEncode(pair.Value.ToString()));
                writtenPairs++;
            }

            return builder.ToString();
        }
    }
}
