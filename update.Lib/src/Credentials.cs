/*
 * A plain holder of a user name, password and language, as read from tickets.
 */
using update.Lib.Contracts;

namespace update.Lib
{
    public class Credentials : ICredentialsWithLanguage
    {
        public LanguageUid Language { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
