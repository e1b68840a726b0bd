/*
 * Encrypts a whole file into a CMS enveloped message for a single recipient certificate, writes
 * the encoded bytes, and can delete the source afterwards. RecipientCertificate must be set before
 * EncryptFile is called.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;


namespace update.Crypto
{
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Encrypter")]
    internal class CmsEncrypter 
	{
        public X509Certificate2 RecipientCertificate { get; set; }

	    public bool DeleteSource { get; set; }

		public void EncryptFile(string sourceFile, string destinationFile)
		{
            if (RecipientCertificate == null)
            {
                throw new System.InvalidOperationException("Failed to encrypt file! Not certificate has been specified in property 'RecipientCertificate'.");
            }

            var data = File.ReadAllBytes(sourceFile);
            var contentInfo = new ContentInfo(data);
            var cms = new EnvelopedCms(contentInfo);
            // Identifying the recipient by issuer and serial number matches what CmsDecrypter
            // casts the recipient identifier to when it logs a success.
            var recipient = new CmsRecipient(SubjectIdentifierType.IssuerAndSerialNumber, this.RecipientCertificate);
            cms.Encrypt(recipient);
            var cmsData = cms.Encode();
            File.WriteAllBytes(destinationFile, cmsData);
            if (DeleteSource)
            {
                // The source is deleted only after the encrypted output has been written.
                File.Delete(sourceFile);
            }
		}
	}
}
