/*
 * Encrypts a list of elements in place with XML Encryption. Each run makes one random AES session
 * key and wraps it with an RSA key taken from Algorithm or from the key container named by
 * KeyName. Each element is then replaced by an EncryptedData element holding its ciphertext. The
 * wrapped key is embedded in every EncryptedData, or, when KeyId is set, written once at the top
 * of the document and referenced by id; DecryptXmlCommand undoes this with the same key name.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using update.Lib.Contracts.Exceptions;
using update.Lib.Threading;
using update.Lib.Xml;

namespace update.Lib.Cryptography
{
    public class EncryptXmlCommand : XmlCommandBase
    {
        /// <summary>
        /// Session key size in bits; EncryptXmlDocumentCommand also uses it as its default.
        /// </summary>
        public const int DefaultKeySize = 256;

        public EncryptXmlCommand()
        {
            KeySize = DefaultKeySize;

            // Unlike in decryption, the key container may be created here when it does not exist
            // yet.
            UseExistingKey = false;
        }

        public IList<XmlElement> Elements
        {
            get;
            set;
        }

        public int KeySize
        {
            get;
            set;
        }

        public string KeyId
        {
            get;
            set;
        }

        public override void Execute()
        {
            // A null or empty list is a no-op, and no key is opened.
            if(Elements == null || Elements.Count <= 0)
            {
                return;
            }

            // A supplied Algorithm is used directly and left undisposed; otherwise a container key
            // is created and disposed after use.
            if(Algorithm != null)
            {
                Execute(Algorithm);
                return;
            }

            if(string.IsNullOrEmpty(KeyName))
            {
                throw new InvalidOperationException("Failed to encrypt XML document! No key name was specified.");
            }

            using(RSA algorithm = CreateAlgorithm())
            {
                Execute(algorithm);
            }
        }

        private void Execute(RSA algorithm)
        {
            // RijndaelManaged generates a random key on first use, so each run uses a fresh
            // session key that all elements share.
            using(SymmetricAlgorithm sessionKey = CreateSessionKey())
            {
                string keyName = KeyName;
                EncryptedKey encryptedKey = CreateEncryptedKey(sessionKey.Key, algorithm, keyName);
                EncryptedXml encryptedXml = new EncryptedXml();

                // All elements are taken to belong to the first element's document; the shared key
                // is written there only when KeyId is set and that document exists.
                XmlDocument document = Elements[0].OwnerDocument;
                // NOTE: KeyId has precedence over KeyName.
                bool keyUsage = document != null && !string.IsNullOrEmpty(KeyId);
                if(keyUsage)
                {
                    AddElementKey(document, encryptedKey);
                }

                foreach(XmlElement element in Elements)
                {
                    // Passing false encrypts the whole element, tags included, which matches the
                    // element type and the ReplaceElement call below.
                    byte[] data = encryptedXml.EncryptData(element, sessionKey, false);

                    EncryptedData encryptedData = new EncryptedData
                        {
                            Type = EncryptedXml.XmlEncElementUrl, 
                            EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncAES256Url),
                            KeyInfo = new KeyInfo()
                        };

                    if(keyUsage)
                    {
                        // The retrieval method points to the EncryptedKey whose Id equals KeyId,
                        // so every element refers to the single copy at the root.
                        encryptedData.KeyInfo.AddClause(new KeyInfoRetrievalMethod("#" + KeyId));
                    }
                    else
                    {
                        encryptedData.KeyInfo.AddClause(new KeyInfoEncryptedKey(encryptedKey));
                    }

                    encryptedData.CipherData.CipherValue = data;
                    EncryptedXml.ReplaceElement(element, encryptedData, false);
                }
            }
        }

        private static void AddElementKey(XmlDocument document, EncryptedKey encryptedKey)
        {
            XmlElement documentElement = document.DocumentElement;
            Assumes.NotNull(documentElement);

            // Create an XmlNamespaceManager to resolve the Xenc namespace.
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(document.NameTable);
            nsmgr.AddNamespace("xe", "http://www.w3.org/2001/04/xmlenc#");
            string id = encryptedKey.Id;
            // A key left by an earlier run under the same Id is removed first, so the document
            // keeps only one EncryptedKey per Id.
            XmlNode oldKey = document.SelectSingleNode("//xe:EncryptedKey[@Id='" + id + "']", nsmgr);
            if(oldKey != null && oldKey.ParentNode != null)
            {
                oldKey.ParentNode.RemoveChild(oldKey);
            }

            XmlNode node = document.ImportNode(encryptedKey.GetXml(), true);
            // Inserted as the root's first child, ahead of all existing content.
            documentElement.InsertBefore(node, documentElement.FirstChild);
        }

        private SymmetricAlgorithm CreateSessionKey()
        {
            return new RijndaelManaged { KeySize = KeySize };
        }

        private EncryptedKey CreateEncryptedKey(byte[] data, RSA algorithm, string name)
        {
            // Passing false selects PKCS#1 v1.5 padding rather than OAEP, which matches the RSA15
            // method recorded below.
            byte[] key = EncryptedXml.EncryptKey(data, algorithm, false);

            EncryptedKey encryptedKey = new EncryptedKey
                                            {
                                                CipherData = new CipherData(key),
                                                EncryptionMethod = new EncryptionMethod(EncryptedXml.XmlEncRSA15Url)
                                            };

            if(!string.IsNullOrEmpty(KeyId))
            {
                encryptedKey.Id = KeyId;
            }

            // DecryptXmlCommand matches this KeyInfoName through AddKeyNameMapping to find the
            // key.
            if(!string.IsNullOrEmpty(name))
            {
                encryptedKey.KeyInfo.AddClause(
                    new KeyInfoName
                        {
                            Value = name
                        });
            }

            return encryptedKey;
        }
    }
}
