/*
 * Decrypts CMS enveloped (.p7m) files and prints their structure. DecryptFile reads the whole file
 * and decodes it. It decrypts with the private keys found among the personal certificates of both
 * the current user and the local machine, writes the plain content, and can then delete the
 * source. Every failure is logged and reported as false instead of being thrown. WriteInfo only
 * decodes without decrypting, so it needs no private key, and it reports the version, content
 * algorithm, content length and each recipient.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using update.Lib.Logging;


namespace update.Crypto
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Decrypter")]
    internal class CmsDecrypter
    {
        /// <summary>
        /// When true, the encrypted source is deleted only after the plain content has been
        /// written.
        /// </summary>
        public bool DeleteSource { get; set; }

        public bool DecryptFile(string sourceFile, string destinationFile)
        {
            string recipient;
            try
            {
                var data = File.ReadAllBytes(sourceFile);
                var cms = new EnvelopedCms();
                cms.Decode(data);
                // The issuer name is read only for the success log line. If the first recipient is
                // not identified by issuer and serial number, this cast throws and the file is
                // counted as failed.
                recipient = ((X509IssuerSerial) cms.RecipientInfos[0].RecipientIdentifier.Value).IssuerName;
                // Decrypt looks for a matching private key in the personal certificate stores;
                // without one this throws. Mono's Decrypt() reads the stores only after closing
                // them and finds nothing, so their certificates are handed over.
                cms.Decrypt(GetPersonalCertificates());
                var contentInfo = cms.ContentInfo;
                if (contentInfo == null)
                {
                    throw new InvalidOperationException("No content info.");
                }
                var content = contentInfo.Content;
                if (content == null)
                {
                    throw new InvalidOperationException("No content.");
                }
                // File.WriteAllBytes replaces any existing destination file.
                File.WriteAllBytes(destinationFile, content);
                if (DeleteSource)
                {
                    File.Delete(sourceFile);
                }
            }
            catch (Exception error)
            {
                // The file name is padded to 30 characters so FAILURE and SUCCESS lines line up in
                // columns; for example, "a.p7m" is followed by 25 spaces.
                var message = string.Format(CultureInfo.InvariantCulture, "FAILURE {0,-30} {1}", Path.GetFileName(sourceFile), error.Message.Trim());
                LogExtensions.Error(Log.Current, LogFacilities.Default, message);
                return false;
            }
            var successMessage = string.Format(CultureInfo.InvariantCulture, "SUCCESS {0,-30} {1,-25}", Path.GetFileName(sourceFile), recipient);
            LogExtensions.Info(Log.Current, LogFacilities.Default, successMessage);
            return true;
        }

        /// <summary>
        /// Gathers every certificate from the current user's personal store and then the local
        /// machine's into one collection for Decrypt to search.
        /// </summary>
        private static X509Certificate2Collection GetPersonalCertificates()
        {
            var certificates = new X509Certificate2Collection();
            foreach (var location in new[] { StoreLocation.CurrentUser, StoreLocation.LocalMachine })
            {
                var store = new X509Store(StoreName.My, location);
                store.Open(OpenFlags.ReadOnly);
                certificates.AddRange(store.Certificates);
                store.Close();
            }
            return certificates;
        }

        /// <summary>
        /// Any read or decode error propagates to the caller; FileCrypto.VerifyFiles catches and
        /// logs it.
        /// </summary>
        public static void WriteInfo(TextWriter writer, string fileName)
        {
            var data = File.ReadAllBytes(fileName);
            var cms = new EnvelopedCms();
            cms.Decode(data);
            writer.WriteLine(" CMS/PKCS #7 Version: {0}", cms.Version);
            var algIdentifier = cms.ContentEncryptionAlgorithm;
            if (algIdentifier != null)
            {
                writer.WriteLine("AlgorithmIdentifier:");
                writer.WriteLine("----------------------------------------------------------------------");
                writer.WriteLine("                 OID: {0}", algIdentifier.Oid.Value);
            }
            var contentInfo = cms.ContentInfo;
            if (contentInfo != null)
            {
                writer.WriteLine("ContentInfo:");
                writer.WriteLine("----------------------------------------------------------------------");
                // A missing content array is reported as 0 bytes rather than throwing.
                writer.WriteLine("              Length: {0} bytes", contentInfo.Content != null ? contentInfo.Content.Length : 0);
                var contentType = contentInfo.ContentType;
                writer.WriteLine("         ContentType: {0}", contentType.FriendlyName);
            }
            writer.WriteLine("RecipientInfos: #{0}", cms.RecipientInfos.Count);
            writer.WriteLine("----------------------------------------------------------------------");
            var enumerator = cms.RecipientInfos.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var recipientInfo = enumerator.Current;
                writer.WriteLine("             Version: {0}", recipientInfo.Version);
                writer.WriteLine("                Type: {0}", recipientInfo.Type);
                writer.Write("       SubjectIdentifier: ");
                var subjectIdentifier = recipientInfo.RecipientIdentifier;
                var oValue = subjectIdentifier.Value;
                writer.WriteLine("{0} of type '{1}'", subjectIdentifier.Type, subjectIdentifier.Value == null ? "<null>" : subjectIdentifier.Value.ToString());
                // Only issuer-and-serial identifiers get the extra issuer and serial lines; other
                // identifier kinds show just their type and value.
                if (oValue is X509IssuerSerial)
                {
                    var serial = (X509IssuerSerial) oValue;
                    writer.WriteLine("                      IssuerName: {0}", serial.IssuerName);
                    writer.WriteLine("                          Serial: {0}", serial.SerialNumber);
                }
            }
        }
    }
}
