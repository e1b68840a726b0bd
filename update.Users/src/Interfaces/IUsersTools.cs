/*
 * Command-line operations over a users file (set a user, encrypt, decrypt), plus creating the file
 * object from the options.
 */
namespace update.Users.Interfaces
{
	interface IUsersTools
	{
		void SetUser(IUsersFile users, IUsersCommandLineOptions options);
		void Encrypt(IUsersFile users, IUsersCommandLineOptions options);
		void Decrypt(IUsersFile users, IUsersCommandLineOptions options);
		IUsersFile CreateInstance(IUsersCommandLineOptions options);
	}
}
