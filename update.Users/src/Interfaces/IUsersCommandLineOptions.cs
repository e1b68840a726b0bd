/*
 * Command line of the users tool: Parse fills the operation, file, output, key and user
 * properties, and WriteUsage prints the help text.
 */
using System.Collections.Generic;
using System.IO;

namespace update.Users.Interfaces
{
	interface IUsersCommandLineOptions
	{
		bool ShowUsage { get; }
		string Operation { get; }
		string FileName { get; }
		string OutputFileName { get; }
		string KeyName { get; }
		string UserType { get; }
		string UserName { get; }
		string Password { get; }

		List<string> Parse(IEnumerable<string> arguments);
		void WriteUsage(TextWriter writer);
	}
}
