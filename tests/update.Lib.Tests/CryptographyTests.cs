/*
 * Round-trips XML element encryption and ticket payload encryption through update.Lib's
 * cryptography types. The first two tests encrypt one element and then decrypt the whole document:
 * once with a named key container in the user store, once with a supplied RSA instance. The third
 * builds ticket settings from key attributes in XML.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using update.Lib.Cryptography;
using Xunit;

namespace update.Lib.Tests
{
    public class CryptographyTests
    {
        [Fact]
        public void EncryptedXmlFileDecryptsToOriginal()
        {
            const string key = "update.lib.tests";
            var file = Path.Combine(Path.GetTempPath(), "update.Lib.Tests." + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                var document = new XmlDocument();
                document.LoadXml("<config><public>open</public><secret><password>p4ss</password></secret></config>");
                // Only the secret element is encrypted; the named key container in the user's
                // store, not the machine's, is used for the RSA key.
                new EncryptXmlCommand { KeyName = key, UseMachineKeyStore = false, Elements = new List<XmlElement> { (XmlElement)document.SelectSingleNode("//secret") } }.Execute();
                document.Save(file);
                Assert.DoesNotContain("p4ss", File.ReadAllText(file));

                var encrypted = new XmlDocument();
                encrypted.Load(file);
                Assert.True(EncryptedXmlTools.IsEncrypted(encrypted));
                // The decrypt command gets only the document and the store choice, no key name.
                new DecryptXmlCommand { Document = encrypted, UseMachineKeyStore = false }.Execute();

                Assert.False(EncryptedXmlTools.IsEncrypted(encrypted));
                Assert.Equal("<config><public>open</public><secret><password>p4ss</password></secret></config>", encrypted.DocumentElement.OuterXml);
            }
            finally
            {
                File.Delete(file);
                // Setting PersistKeyInCsp to false before Clear removes the named container, so
                // the test leaves no key behind.
                new RSACryptoServiceProvider(new CspParameters { KeyContainerName = key }) { PersistKeyInCsp = false }.Clear();
            }
        }

        [Fact]
        public void DocumentEncryptedWithGivenKeyDecryptsWithKeyNameFromDocument()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                var document = new XmlDocument();
                document.LoadXml("<config><secret>p4ss</secret></config>");
                // The supplied RSA instance encrypts, and the same instance decrypts below.
                new EncryptXmlCommand { KeyName = "given", Algorithm = rsa, Elements = new List<XmlElement> { (XmlElement)document.SelectSingleNode("//secret") } }.Execute();

                new DecryptXmlCommand { Document = document, Algorithm = rsa }.Execute();

                Assert.Equal("<config><secret>p4ss</secret></config>", document.DocumentElement.OuterXml);
            }
        }

        [Fact]
        public void TicketWithTheSettingsKeysRoundTrips()
        {
            var settings = new CryptographySettings();
            // Both keys are read from attributes of the element the navigator points at.
            settings.Create(new XmlDocument { InnerXml = "<a validationKey='" + new string('a', 64) + "' decryptionKey='" + new string('b', 48) + "'/>" }.DocumentElement.CreateNavigator());
            var builder = new TicketBuilder { Settings = settings };

            Assert.Equal("user=SU", builder.DecryptPayload(builder.EncryptPayload("user=SU")));
        }
    }
}
