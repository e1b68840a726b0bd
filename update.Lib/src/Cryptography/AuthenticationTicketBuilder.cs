using System;
using System.Globalization;
using update.Lib.Contracts;
using update.Lib.Parse;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Builds and reads encrypted authentication tickets that carry a user name, a password, a language and an
    /// expiration date (see <see cref="TicketBuilder.Settings"/>).
    /// </summary>
    public class AuthenticationTicketBuilder : TicketBuilder
    {
        public string CreateTicket(string userName, string password)
        {
            return CreateTicket(userName, password, LanguageUid.Invalid);
        }

        public string CreateTicket(string userName, string password, LanguageUid language)
        {
            if (userName == null)
            {
                throw new ArgumentNullException("userName");
            }

            var csv = new Csv(";");
            string payload = csv.JoinValues(userName, password ?? string.Empty, language.ToString(), CalculateExpirationDate());
            return EncryptPayload(payload);
        }

        /// <summary>
        /// Returns the credentials (an <see cref="ICredentialsWithLanguage"/>) of a ticket; throws when the ticket is
        /// invalid or has expired.
        /// </summary>
        public ICredentials DecryptTicket(string ticket)
        {
            if (ticket == null)
            {
                throw new ArgumentNullException("ticket");
            }

            var csv = new Csv(";");
            string[] values = csv.SplitValues(DecryptPayload(ticket));
            if (values.Length != 4)
            {
                throw new ArgumentException("Error validating ticket (fields).", "ticket");
            }

            ValidateExpirationDate(values[3]);
            return new Credentials
                       {
                           UserName = values[0],
                           Password = values[1],
                           Language = LanguageUid.Parse(values[2])
                       };
        }
    }
}
