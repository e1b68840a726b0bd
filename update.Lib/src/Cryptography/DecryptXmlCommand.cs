/*
 * Decrypts an XML document in place when it holds encrypted content, then removes any XML
 * Encryption elements still left in it. Execute does nothing for a null or unencrypted document,
 * reads the key name from the document when none was set, and then uses the caller's RSA Algorithm
 * or creates one from the key name. The static constructor maps the AES-256 session-key URL before
 * any instance can decrypt.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using update.Lib.Contracts.Exceptions;
using update.Lib.Threading;
using update.Lib.Xml;

namespace update.Lib.Cryptography
{
    public class DecryptXmlCommand : XmlCommandBase
    {
        static DecryptXmlCommand()
        {
            // Mono's CryptoConfig does not know the XML encryption name of the AES-256 session key
            // that EncryptXmlCommand writes, so EncryptedXml could not create it.
            if (CryptoConfig.CreateFromName(EncryptedXml.XmlEncAES256Url) == null)
            {
                // Registering only when the lookup fails leaves any existing mapping for that URL
                // untouched.
                CryptoConfig.AddAlgorithm(typeof(RijndaelManaged), EncryptedXml.XmlEncAES256Url);
            }
        }

        public DecryptXmlCommand()
        {
            UseExistingKey = true;
        }

        public XmlDocument Document
        {
            get;
            set;
        }

        public override void Execute()
        {
            if(Document == null)
            {
                return;
            }

            if(!EncryptedXmlTools.IsEncrypted(Document))
            {
                return;
            }

            if(string.IsNullOrEmpty(KeyName))
            {
                DetermineKeyName();
            }

            // A caller-supplied Algorithm is used as is, is not disposed here, and skips the
            // key-name check below.
            if(Algorithm != null)
            {
                Execute(Algorithm);
                return;
            }

            if(string.IsNullOrEmpty(KeyName))
            {
                throw new InvalidOperationException("Failed to decrypt XML document! No key name was specified.");
            }

            // An algorithm created here is disposed once decryption finishes or throws.
            using(RSA algorithm = CreateAlgorithm())
            {
                Execute(algorithm);
            }
        }

        private void Execute(RSA algorithm)
        {
            EncryptedXml encryptedXml = new EncryptedXml(Document);
            // DecryptDocument finds the RSA key for the encrypted session key by this name, so
            // KeyName must match the name stored in the document.
            encryptedXml.AddKeyNameMapping(KeyName, algorithm);
            encryptedXml.DecryptDocument();
            RemoveEncryptedElements();
        }

        private void DetermineKeyName()
        {
            string name = EncryptedXmlTools.GetKeyName(Document);
            if(name != null)
            {
                KeyName = name;
            }
        }

        private void RemoveEncryptedElements()
        {
            XmlDocument document = Document;
            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
            namespaceManager.AddNamespace("xe", "http://www.w3.org/2001/04/xmlenc#");

            // The xe prefix is bound to the XML Encryption namespace, so this selects every
            // element of that namespace at any depth.
            XmlNodeList nodes = document.SelectNodes("//xe:*", namespaceManager);
            if(nodes != null)
            {
                foreach(XmlElement element in nodes)
                {
                    if(element.ParentNode != null)
                    {
                        element.ParentNode.RemoveChild(element);
                    }
                }
            }
        }
    }
}
