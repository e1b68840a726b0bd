/*
 * Runs update.Crypto.exe under Mono through Program.Run and checks its exit codes, console output
 * and files for three kinds of work: encrypting XML elements, encrypting files for a store
 * certificate, and rejecting bad arguments. Each test works in its own fresh temp folder from
 * Program.NewFolder. The certificate test first installs a self-signed certificate into the
 * current user's personal store. AddCertificate does this through Tool, which calls openssl and
 * certmgr, and a finally block removes the certificate again. The assertions expect exit code 0
 * for success, 1 for a failed operation and 2 for a usage error.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Xunit;

namespace update.Programs.Tests
{
    public class CryptoTests
    {
        /// <summary>
        /// Program.Run resolves this name against the test assembly's base directory.
        /// </summary>
        const string Exe = "update.Crypto.exe";
        /// <summary>
        /// The same key has to reach encrypt and decrypt, or the round trips below cannot give the
        /// plain text back.
        /// </summary>
        const string Key = "update.programs.tests";
        /// <summary>
        /// This document has no uxe:encrypt marks, so the tests that use it have to pick elements
        /// with --xpath.
        /// </summary>
        const string Xml = "<Settings><Server>crm.example</Server><Password>s3cret</Password></Settings>";
        // Without --xpath the elements marked with uxe:encrypt are encrypted.
        const string MarkedXml = "<Settings xmlns:uxe=\"http://schema.update.com/xmlenc#\"><Server>crm.example</Server><Password uxe:encrypt=\"true\">s3cret</Password></Settings>";

        [Fact]
        public void EncryptXml_then_DecryptXml_gives_the_document_back()
        {
            var folder = Program.NewFolder();
            var file = Path.Combine(folder, "settings.xml");
            var encrypted = Path.Combine(folder, "encrypted.xml");
            File.WriteAllText(file, MarkedXml);

            // With -o the result goes to a separate file, and settings.xml stays as written.
            var result = Program.Run(Exe, "encryptxml", "-f", file, "-k", Key, "-o", encrypted);
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("EncryptedData", File.ReadAllText(encrypted));
            Assert.DoesNotContain("s3cret", File.ReadAllText(encrypted));

            // No -o is given here, and the next assertion reads the same file, so the test expects
            // decryptxml to rewrite its input in place.
            result = Program.Run(Exe, "decryptxml", "-f", encrypted, "-k", Key);
            Assert.Equal(0, result.ExitCode);
            // Both sides are parsed and printed through XDocument, so formatting differences drop
            // out. Only elements, attributes (the uxe namespace and mark included) and values have
            // to match.
            Assert.Equal(XDocument.Parse(MarkedXml).ToString(), XDocument.Load(encrypted).ToString());
        }

        [Fact]
        public void EncryptXml_with_xpath_encrypts_only_the_selected_elements()
        {
            var folder = Program.NewFolder();
            var file = Path.Combine(folder, "settings.xml");
            File.WriteAllText(file, Xml);

            // Without -o the file is encrypted in place. The --keyid is not repeated for
            // decryptxml, so decryption is expected to work from -k alone.
            var result = Program.Run(Exe, "encryptxml", "-f", file, "-k", Key, "--keyid", "k1", "--xpath", "//Password");
            Assert.Equal(0, result.ExitCode);
            var text = File.ReadAllText(file);
            // Only the element that //Password selects changes, so the Server element must stay
            // readable text.
            Assert.Contains("<Server>crm.example</Server>", text);
            Assert.DoesNotContain("s3cret", text);

            result = Program.Run(Exe, "decryptxml", "-f", file, "-k", Key);
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("<Password>s3cret</Password>", File.ReadAllText(file));
        }

        [Fact]
        public void EncryptXml_of_several_files_to_a_new_folder_keeps_each_file()
        {
            var folder = Program.NewFolder();
            var output = Path.Combine(folder, "out");
            File.WriteAllText(Path.Combine(folder, "a.xml"), MarkedXml);
            File.WriteAllText(Path.Combine(folder, "b.xml"), MarkedXml);

            // Program.Run quotes every argument, so the *.xml pattern reaches the tool unexpanded.
            // -o names a folder that does not exist yet, and each input keeps its file name inside
            // it.
            var result = Program.Run(Exe, "encryptxml", "-f", Path.Combine(folder, "*.xml"), "-k", Key, "-o", output);
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("EncryptedData", File.ReadAllText(Path.Combine(output, "a.xml")));
            Assert.Contains("EncryptedData", File.ReadAllText(Path.Combine(output, "b.xml")));
        }

        [Fact]
        public void Encrypt_verify_and_decrypt_a_file_for_a_certificate_of_the_store()
        {
            var folder = Program.NewFolder();
            // A 32-hex-digit Guid ("N" format) makes the subject unique to this run, so subject
            // searches in the store match only this certificate.
            var subject = "update.programs.tests." + Guid.NewGuid().ToString("N");
            AddCertificate(folder, subject);
            try
            {
                // CreateDirectory returns a DirectoryInfo, and FullName gives the absolute path
                // passed with -o.
                var output = Directory.CreateDirectory(Path.Combine(folder, "out")).FullName;
                var back = Directory.CreateDirectory(Path.Combine(folder, "back")).FullName;
                File.WriteAllText(Path.Combine(folder, "report.txt"), "quarterly numbers");

                var result = Program.Run(Exe, "encrypt", "-f", Path.Combine(folder, "report.txt"), "-c", subject, "-o", output);
                Assert.Equal(0, result.ExitCode);
                // The encrypted output is named after the input with .p7m appended.
                var encrypted = Path.Combine(output, "report.txt.p7m");
                Assert.DoesNotContain("quarterly", File.ReadAllText(encrypted));

                result = Program.Run(Exe, "verify", "-f", encrypted);
                Assert.Equal(0, result.ExitCode);
                // The certificate is self-signed, so the issuer of the one recipient is the
                // subject itself.
                Assert.Contains("RecipientInfos: #1", result.Output);
                Assert.Contains("IssuerName: CN=" + subject, result.Output);

                // Decrypting drops the .p7m suffix, which restores report.txt in the back folder.
                result = Program.Run(Exe, "decrypt", "-f", encrypted, "-o", back);
                Assert.Equal(0, result.ExitCode);
                Assert.Equal("quarterly numbers", File.ReadAllText(Path.Combine(back, "report.txt")));
            }
            finally
            {
                // This runs even when an assertion throws, so no test certificate stays in the
                // user's store.
                RemoveCertificate(subject);
            }
        }

        [Fact]
        public void Encrypt_for_an_unknown_certificate_fails()
        {
            // -f points at an existing, empty folder, so the failure is expected to come from the
            // certificate lookup.
            var result = Program.Run(Exe, "encrypt", "-f", Program.NewFolder(), "-c", "no.such.certificate");
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("The specified certificate does not exist.", result.Output);
        }

        [Fact]
        public void Usage_and_bad_arguments()
        {
            var result = Program.Run(Exe, "-h");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("encryptxml", result.Output);

            // An unknown operation is a usage error: exit 2 and the operations list.
            result = Program.Run(Exe, "shred", "-f", "a.xml");
            Assert.Equal(2, result.ExitCode);
            Assert.Contains("Operations:", result.Output);

            // An option without its value is also exit 2, and the message names the option.
            result = Program.Run(Exe, "encryptxml", "-k");
            Assert.Equal(2, result.ExitCode);
            Assert.Contains("-k", result.Output);
        }

        /// <summary>
        /// A self-signed certificate made with openssl and put with its key into the user's personal
        /// store with Mono's certmgr. Mono's store loses the private key of some keys (a private exponent
        /// shorter than the modulus), so such a key is made again.
        /// </summary>
        static void AddCertificate(string folder, string subject)
        {
            var key = Path.Combine(folder, "key.pem");
            var cert = Path.Combine(folder, "cert.pem");
            var pfx = Path.Combine(folder, "cert.pfx");
            // There are at most 10 attempts. The loop stops once exactly one certificate with this
            // subject has a private key. Each attempt first clears earlier copies so HasPrivateKey
            // never sees two.
            for (var attempt = 0; attempt < 10 && !HasPrivateKey(subject); attempt++)
            {
                RemoveCertificate(subject);
                // -nodes leaves the key file unencrypted so the pkcs12 step can read it. CN is set
                // to the subject so FindBySubjectName finds it.
                Tool("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN={subject} -keyout {key} -out {cert}");
                // The PFX is protected with the password pw, which certmgr receives through -p in
                // the next step.
                Tool("openssl", $"pkcs12 -export -legacy -inkey {key} -in {cert} -out {pfx} -passout pass:pw");
                // My is the current user's personal store, the same one HasPrivateKey and
                // RemoveCertificate open.
                Tool("certmgr", $"-add -c -p pw My {pfx}");
            }
        }

        /// <summary>
        /// True only for exactly one match that has a private key. No match, or duplicates, returns
        /// false, which makes AddCertificate try again.
        /// </summary>
        static bool HasPrivateKey(string subject)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                // validOnly is false, so an untrusted self-signed certificate is still found.
                var found = store.Certificates.Find(X509FindType.FindBySubjectName, subject, false);
                return found.Count == 1 && found[0].HasPrivateKey;
            }
            finally
            {
                store.Close();
            }
        }

        static void RemoveCertificate(string subject)
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            foreach (var certificate in store.Certificates.Find(X509FindType.FindBySubjectName, subject, false))
            {
                // Every match is removed, duplicates included.
                store.Remove(certificate);
            }
            store.Close();
        }

        static void Tool(string name, string arguments)
        {
            // Both streams are redirected and read to the end, so the tool's output stays out of
            // the test log and is discarded.
            using (var process = Process.Start(new ProcessStartInfo(name, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The failure message carries the full command line, so a failing step shows which
                // tool and arguments broke.
                Assert.True(process.ExitCode == 0, name + " " + arguments);
            }
        }
    }
}
