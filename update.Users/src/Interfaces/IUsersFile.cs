/*
 * A users file held in memory: loaded from FileName, optionally encrypted under a named key, and
 * saved with an optional other output name.
 */
using System.Collections.Generic;

namespace update.Users.Interfaces
{
	interface IUsersFile
	{
		string FileName { get; set; }
		string EncryptionKeyName { get; set; }
		IList<IUser> Users { get; }
		bool Encrypted { get; set; }

		void LoadFromFile();
		void AssertDefaultUsers();
		void SaveToFile(string outputFileName = null);
		bool FileExists();
	}
}
