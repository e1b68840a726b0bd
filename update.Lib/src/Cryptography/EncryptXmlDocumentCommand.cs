/*
 * Encrypts every element that carries the encrypt attribute of the custom xmlenc namespace bound
 * to the uxe prefix. It collects those elements and hands them, together with its own key
 * settings, to an EncryptXmlCommand. When no KeyName is given, the root element's key attribute in
 * the same namespace names the RSA key container. A document with no marked elements is left
 * untouched, even when no key name exists.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using update.Lib.Contracts;

namespace update.Lib.Cryptography
{
    public class EncryptXmlDocumentCommand : ICommand
    {
        public EncryptXmlDocumentCommand()
        {
            KeySize = EncryptXmlCommand.DefaultKeySize;
            UseMachineKeyStore = true;
        }

        public XmlDocument Document
        {
            get;
            set;
        }

        public RSA Algorithm
        {
            get;
            set;
        }

        public string KeyName
        {
            get;
            set;
        }

        public string KeyId
        {
            get;
            set;
        }

        public int KeySize
        {
            get;
            set;
        }

        public bool UseMachineKeyStore
        {
            get;
            set;
        }

        public void Execute()
        {
            XmlDocument document = Document;

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
            namespaceManager.AddNamespace("uxe", "http://schema.update.com/xmlenc#");
            // Matches marked elements at any depth, in document order.
            XmlNodeList nodes = document.SelectNodes("//*[@uxe:encrypt]", namespaceManager);

            if(nodes == null || nodes.Count <= 0)
            {
                return;
            }

            if(string.IsNullOrEmpty(KeyName))
            {
                // XmlElement.GetAttribute returns an empty string when the attribute is absent,
                // and the next check then throws.
                KeyName = document.DocumentElement.GetAttribute("key", "http://schema.update.com/xmlenc#");
            }

            if(string.IsNullOrEmpty(KeyName))
            {
                throw new ArgumentException("Failed to encrypt XML document! No key name has been specified.");
            }

            // Wrap into command class for better testing and reuse
            EncryptXmlCommand command = new EncryptXmlCommand
            {
                Algorithm = Algorithm,
                Elements = nodes.Cast<XmlElement>().ToList(),
                KeyId = KeyId,
                KeyName = KeyName,
                KeySize = KeySize,
                UseMachineKeyStore = UseMachineKeyStore
            };
            command.Execute();
        }
    }
}
