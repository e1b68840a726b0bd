/*
 * Runs the users command-line program on a new users file that holds a Default and a Special user
 * with empty passwords. The result is read back with LINQ to XML as type:name:password strings.
 * The tests cover replacing the user of an existing type, appending a new type, an encrypt and
 * decrypt round trip, and the exit codes for usage and file errors.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace update.Programs.Tests
{
    public class UsersTests
    {
        const string Exe = "update.Users.exe";
        const string Key = "update.programs.tests.users";

        static string NewUsersFile()
        {
            var file = Path.Combine(Program.NewFolder(), "users.xml");
            File.WriteAllText(file, "<Users><User type=\"Default\"><Name>WWW</Name><Password /></User><User type=\"Special\"><Name>SU</Name><Password /></User></Users>");
            return file;
        }

        static string[] Users(string file)
        {
            // A missing element or attribute casts to null, which concatenates as empty, so an
            // empty Password gives a trailing colon, as in Special:SU:.
            return XDocument.Load(file).Descendants("User")
                .Select(u => (string) u.Attribute("type") + ":" + (string) u.Element("Name") + ":" + (string) u.Element("Password")).ToArray();
        }

        [Fact]
        public void Set_changes_the_user_of_the_type_and_adds_a_new_type()
        {
            var file = NewUsersFile();

            // The type is given as default yet replaces the Default user, so types match
            // regardless of case.
            var result = Program.Run(Exe, "SET", file, "-t", "default", "-u", "alice", "-p", "pa55");
            Assert.Equal(0, result.ExitCode);
            // Backup has no user yet, so it is appended after the existing two.
            result = Program.Run(Exe, "SET", file, "-t", "Backup", "-u", "bob", "-p", "b0b");
            Assert.Equal(0, result.ExitCode);

            Assert.Equal(new[] { "Default:alice:pa55", "Special:SU:", "Backup:bob:b0b" }, Users(file));
        }

        [Fact]
        public void Encrypt_then_decrypt_gives_the_users_back()
        {
            var file = NewUsersFile();
            var before = Users(file);

            var result = Program.Run(Exe, "ENCRYPT", file, "-k", Key);
            Assert.Equal(0, result.ExitCode);
            // After encryption no User element is readable, so Users returns an empty array.
            Assert.Empty(Users(file));
            Assert.DoesNotContain("WWW", File.ReadAllText(file));

            // DECRYPT is called without -k, and the original users must still come back.
            result = Program.Run(Exe, "DECRYPT", file);
            Assert.Equal(0, result.ExitCode);
            Assert.Equal(before, Users(file));
        }

        [Fact]
        public void Wrong_operation_or_missing_file_fails()
        {
            // Operations are written in upper case; the lower-case set counts as unknown and exits
            // 2 with the usage.
            var result = Program.Run(Exe, "set", NewUsersFile());
            Assert.Equal(2, result.ExitCode);
            Assert.Contains("Operations:", result.Output);

            var missing = Path.Combine(Program.NewFolder(), "none.xml");
            result = Program.Run(Exe, "ENCRYPT", missing);
            Assert.Equal(1, result.ExitCode);
            // A missing file exits 1, and the output names the file.
            Assert.Contains("none.xml", result.Output);
        }
    }
}
