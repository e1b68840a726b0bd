using update.Lib.Contracts;

namespace update.Lib
{
    /// <summary>
    /// Credentials that name a user but never hold the password (Password is always null).
    /// </summary>
    public class SecureCredentials : ICredentials
    {
        public string UserName { get; set; }

        public string Password
        {
            get { return null; }
        }
    }
}
