/*
 * Implements the command-line operations on a users file. Each one loads the file, changes users
 * or the encryption flag, and saves to the output path or, when none is given, back to the loaded
 * file. CreateInstance builds the file object with a resolved path and an optional key name.
 */
using System;
using System.IO;
using System.Linq;

using update.Users.Interfaces;

namespace update.Users.Model
{
	internal class UsersTools : IUsersTools
	{
		public void SetUser(IUsersFile users, IUsersCommandLineOptions options)
		{
			users.LoadFromFile();

			string userType = options.UserType;
			if (string.IsNullOrEmpty(userType))
			{
				throw new InvalidOperationException("Failed set user credentials! No user type has been specified.");
			}

			// Picks the first user whose type equals the option, ignoring case. If none exists, a
			// new user of that type is appended.
			IUser user = users.Users.FirstOrDefault(u => String.Compare(u.UserType, userType, StringComparison.OrdinalIgnoreCase) == 0);
			if (user == null)
			{
				user = UsersResolver.Get<IUser>();
				user.UserType = userType;
				users.Users.Add(user);
			}

			user.UserName = options.UserName;
			user.Password = options.Password;

			users.SaveToFile(options.OutputFileName);
		}

		public void Encrypt(IUsersFile users, IUsersCommandLineOptions options)
		{
			users.LoadFromFile();

			users.Encrypted = true;
			users.SaveToFile(options.OutputFileName);
		}

		public void Decrypt(IUsersFile users, IUsersCommandLineOptions options)
		{
			users.LoadFromFile();

			users.Encrypted = false;
			users.SaveToFile(options.OutputFileName);
		}

		public IUsersFile CreateInstance(IUsersCommandLineOptions options)
		{
			var settings = UsersResolver.Get<IApplicationSettings>();
			
			string fileName = GetDefaultFileName(options, settings);

			var usersFile = UsersResolver.Get<IUsersFile>();
			usersFile.FileName = fileName;
			if (!String.IsNullOrEmpty(options.KeyName))
			{
				usersFile.EncryptionKeyName = options.KeyName;
			}
			
			return usersFile;
		}

		public virtual string GetDefaultFileName(IUsersCommandLineOptions options, IApplicationSettings settings)
		{
			string fileName = options.FileName;

			if (!String.IsNullOrEmpty(options.Operation) && String.IsNullOrEmpty(fileName))
			{
				fileName = @"..\system\settings\users.xml";
			}
			else
			{
				// Only null falls through here, so an empty FileName with no operation stays
				// empty. Example: with no operation, no FileName and no TargetFileName, the result
				// is BaseDirectory plus users.xml.
				fileName = fileName ?? settings.TargetFileName ?? Path.Combine(settings.BaseDirectory, "users.xml");
			}

			fileName = settings.ExpandEnvironmentVariables(fileName);

			return fileName;
		}
	}
}
