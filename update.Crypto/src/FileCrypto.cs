/*
 * Runs the three file operations over the list from Tools.GetInputFiles. It encrypts each file to
 * a .p7m for one recipient certificate, prints the structure of .p7m files, or decrypts them next
 * to the input or into an output folder. Each file is handled in its own try block, so a failure
 * is logged and the loop moves on. The exception is an error that IsCorruptingState reports as
 * corrupting, which is rethrown to Program.
 */
using System;
using System.Globalization;
using System.IO;
using update.Lib.Extensions;
using update.Lib.Logging;


namespace update.Crypto
{
    internal static class FileCrypto
    {
        public const string EncryptedFileExtension = ".p7m";

        public static void EncryptFiles(CryptoCommandLineOptions options)
        {
            var certificateSubjectName = options.CertificateSubjectName;
            // Without a certificate option, the current user name is used as the subject name to
            // look up.
            if (string.IsNullOrEmpty(certificateSubjectName))
            {
                certificateSubjectName = Environment.UserName;
                LogExtensions.Info(Log.Current, LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "No certificate was specified. Using default certificate '{0}'.", certificateSubjectName));
            }
            var useLocalMachineStore = options.UseLocalMachineStore;
            var recipientCertificate = CertificateHelpers.FindCertificate(certificateSubjectName, useLocalMachineStore);
            if (recipientCertificate == null)
            {
                throw new InvalidOperationException("The specified certificate does not exist.");
            }
            // A certificate that fails validation only produces a warning, and encryption still
            // goes ahead with it.
            if (!recipientCertificate.Verify())
            {
                LogExtensions.Warning(Log.Current, LogFacilities.Default, "Warning! The cerificate is not valid. Continuing anyway...");
            }
            var encrypter = new CmsEncrypter
            {
                RecipientCertificate = recipientCertificate,
                DeleteSource = options.DeleteInput
            };
            // With no Input, or a directory as Input, every file is selected through the "*.*"
            // pattern.
            foreach (var inputFile in Tools.GetInputFiles(options, "*.*"))
            {
                // The extension is appended, so "report.pdf" becomes "report.pdf.p7m", or
                // "out\report.pdf.p7m" when Output is "out".
                var outputFile = inputFile + EncryptedFileExtension;
                if (!string.IsNullOrEmpty(options.Output))
                {
                    outputFile = Path.Combine(options.Output, Path.GetFileName(outputFile));
                }
                var message = string.Format(CultureInfo.InvariantCulture, "Encrypting '{0}' to '{1}'", Path.GetFileName(inputFile), Path.GetFileName(outputFile));
                LogExtensions.Info(Log.Current, LogFacilities.Default, message);
                try
                {
                    encrypter.EncryptFile(inputFile, outputFile);
                }
                catch (Exception error)
                {
                    LogExtensions.Error(Log.Current, LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Encryption of '{0}' failed.", Path.GetFileName(inputFile)), error);
                    if (error.IsCorruptingState())
                    {
                        throw;
                    }
                }
            }
        }

        public static void VerifyFiles(CryptoCommandLineOptions options)
        {
            // Only files matching "*.p7m" are selected when Input is empty or is a directory.
            foreach (var inputFile in Tools.GetInputFiles(options, "*" + EncryptedFileExtension))
            {
                var message = string.Format(CultureInfo.InvariantCulture, "Verifying '{0}'", inputFile);
                LogExtensions.Info(Log.Current, LogFacilities.Default, message);
                try
                {
                    CmsDecrypter.WriteInfo(Console.Out, inputFile);
                }
                catch (Exception error)
                {
                    LogExtensions.Error(Log.Current, LogFacilities.Default, string.Format(CultureInfo.InvariantCulture, "Verification of '{0}' failed.", Path.GetFileName(inputFile)), error);
                    if (error.IsCorruptingState())
                    {
                        throw;
                    }
                }
            }
        }

        public static void DecryptFiles(CryptoCommandLineOptions options)
        {
            var decrypter = new CmsDecrypter
            {
                DeleteSource = options.DeleteInput
            };
            foreach (var inputFile in Tools.GetInputFiles(options, "*" + EncryptedFileExtension))
            {
                // Decrypted files go to the Output folder, or next to the encrypted file when no
                // folder is given.
                var folder = options.Output;
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.GetDirectoryName(inputFile);
                }
                if (folder == null)
                {
                    // GetDirectoryName yields null for a root path, and returning here ends the
                    // whole run, leaving later files unprocessed.
                    return;
                }
                string fileName;
                // A ".p7m" suffix in any case is stripped, so "a.txt.P7M" becomes "a.txt"; any
                // other name gets a prefix, so "a.bin" becomes "decrypted.a.bin".
                if (string.Compare(Path.GetExtension(inputFile), EncryptedFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    fileName = Path.GetFileNameWithoutExtension(inputFile);
                }
                else
                {
                    fileName = "decrypted." + Path.GetFileName(inputFile);
                }
                fileName = Path.Combine(folder, fileName);
                try
                {
                    // DecryptFile logs each failure itself and returns false instead of throwing.
                    decrypter.DecryptFile(inputFile, fileName);
                }
                catch (Exception error)
                {
                    LogExtensions.Error(Log.Current, LogFacilities.Default, "Decryption failed.", error);
                    if (error.IsCorruptingState())
                    {
                        throw;
                    }
                }
            }
        }

    }
}
