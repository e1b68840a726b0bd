/*
 * Declares the tool's command-line switches and holds their parsed values, which Program reads to
 * choose an operation and which FileCrypto, Tools and the XML operations then read. Each Add pairs
 * an alias list with help text and a callback that stores the value. WriteUsage prints the
 * operations followed by the option descriptions.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using update.Lib;


namespace update.Crypto
{
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	internal class CryptoCommandLineOptions : CommandLineOptions
	{
	    public CryptoCommandLineOptions()
	    {
	        // A switch without '=' is stored as a boolean, which is true whenever its callback
	        // receives a non-null value.
	        Add("h|?|help", "Show help.", v => ShowUsage = v != null);
	        // The value may be a single file, a directory or a wildcard pattern;
	        // Tools.GetInputFiles decides which.
	        Add("f|file|files=", "The filename", v => Input = v);
	        Add("o|output=", "The output filename or directory.", v => Output = v);
	        Add("k|key=", "The name of the encryption key.", v => KeyName = v);
	        Add("keyid=", "The id to be used for the key stored in the XML document (operation 'encryptxml').", v => KeyId = v);
	        Add("xpath=", "An XPath expression defining the elements to encrypt (operation 'encryptxml').", v => XPath = v);
	        Add("c|cert|certificate|cer=", "The name of the certificate to use.", v => CertificateSubjectName = v);
            // Makes FindCertificate search the LocalMachine store instead of CurrentUser for the
            // encryption certificate.
            Add("ms", "If set use the Local Machine store to retrieve keys and certificates.", v => UseLocalMachineStore = v != null);
            Add("di|deleteinput", "Delete the input files after descryption (operation 'decrypt')", v => DeleteInput = v != null);
	        Add("l|log=", "Specifies the name of a log file", v => LogFile = v);
	        // The operation is upper-cased with the invariant culture so Program's switch matches
	        // any casing; for example, "decrypt" and "Decrypt" both become "DECRYPT". A null value
	        // stays null, and Program then opens the UI.
	        Add("<>", "The operation", v => Operation = v == null ? null : v.ToUpperInvariant());
	    }

        public bool ShowUsage { get; set; }

	    public string Operation { get; set; }

	    public string KeyName { get; set; }

	    public string KeyId { get; set; }

	    public string Input { get; set; }

	    public string Output { get; set; }

	    public string XPath { get; set; }

	    public string CertificateSubjectName { get; set; }

	    public bool UseLocalMachineStore { get; set; }

	    public bool DeleteInput { get; set; }

        public string LogFile { get; set; }

        public void WriteUsage(TextWriter writer)
	    {
            // The usage line shows the running executable's process name.
            var programName = Process.GetCurrentProcess().ProcessName;
            writer.WriteLine("Usage: {0} operation [OPTIONS]", programName);
            writer.WriteLine();
            writer.WriteLine("This tool encrypts/decrypts files and XML documents used/produced by update.CRM.");
            writer.WriteLine();
            writer.WriteLine("Operations:");
            writer.WriteLine("  decrypt                 Decrypts a file (.p7m file).");
            writer.WriteLine("  encrypt                 Signs and encrypts a file (creates a .p7m file).");
            writer.WriteLine("  verify                  Verifies the signature of a signed and encrypted file (.p7m files).");
            writer.WriteLine("  encryptxml              Encrypt a XML file.");
            writer.WriteLine("  decryptxml              Decrypt a XML file.");
            writer.WriteLine();
            writer.WriteLine("Options:");
            WriteOptionDescriptions(writer);
            writer.WriteLine();
        }
	}
}
