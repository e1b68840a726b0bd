/*
 * Parses the users tool's command line by registering one handler per option with the
 * CommandLineOptions base, and each handler stores its value in a property. Prototypes ending in
 * '=' are the options whose handler stores a value, and '<>' receives the loose arguments.
 * WriteUsage prints the operations and then the option descriptions built from these
 * registrations.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using update.Lib;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	/// <summary>
	/// The suppression covers the class name, which does not end in the suffix the analyzer expects
	/// for the collection-like base type.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	class UsersCommandLineOptions : CommandLineOptions, IUsersCommandLineOptions
	{
		public UsersCommandLineOptions()
		{
			// ShowUsage is true when the handler gets a non-null value and false when it gets
			// null.
			Add("h|?|help", "Show help.", v => ShowUsage = v != null);
			// Both -f and the second loose argument set FileName, so whichever is handled last
			// wins.
			Add("f|file=", "The users file.", v => FileName = v);
			Add("o|output=", "The output file (default: the users file).", v => OutputFileName = v);
			Add("k|key=", "The name of the encryption key container.", v => KeyName = v);
			Add("t|type=", "The user type, e.g. Default or Special (operation 'SET').", v => UserType = v);
			Add("u|user=", "The user name (operation 'SET').", v => UserName = v);
			Add("p|password=", "The password (operation 'SET').", v => Password = v);
			// The first loose argument is the operation, a second one the users file.
			Add("<>", "The operation and the users file.", v =>
			{
				// Third and later loose arguments also land in FileName, each one overwriting the
				// one before.
				if (Operation == null)
					Operation = v;
				else
					FileName = v;
			});
		}

		public bool ShowUsage { get; set; }
		public string Operation { get; set; }
		public string FileName { get; set; }
		public string OutputFileName { get; set; }
		public string KeyName { get; set; }
		public string UserType { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }

		public void WriteUsage(TextWriter writer)
		{
			// The name shown is the running process's name, so it follows the executable's file
			// name.
			writer.WriteLine("Usage: {0} [operation] [file] [OPTIONS]", Process.GetCurrentProcess().ProcessName);
			writer.WriteLine();
			writer.WriteLine("This tool edits the users file of update.CRM; without an operation it opens the editor.");
			writer.WriteLine();
			writer.WriteLine("Operations:");
			writer.WriteLine("  SET                     Sets name and password of the user of a type.");
			writer.WriteLine("  ENCRYPT                 Encrypts the users file.");
			writer.WriteLine("  DECRYPT                 Decrypts the users file.");
			writer.WriteLine();
			writer.WriteLine("Options:");
			WriteOptionDescriptions(writer);
			writer.WriteLine();
		}
	}
}
