using update.Lib.Contracts;

namespace update.Lib
{
    public class Credentials : ICredentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
