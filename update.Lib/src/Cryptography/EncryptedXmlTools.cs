using System.Xml;

namespace update.Lib.Cryptography
{
    /// <summary>
    /// Helpers for XML documents encrypted with <see cref="EncryptXmlCommand"/> (W3C XML encryption).
    /// </summary>
    public static class EncryptedXmlTools
    {
        private const string XmlEncNamespace = "http://www.w3.org/2001/04/xmlenc#";
        private const string XmlDsigNamespace = "http://www.w3.org/2000/09/xmldsig#";

        public static bool IsEncrypted(XmlDocument document)
        {
            return document != null && document.SelectSingleNode("//xe:EncryptedData", CreateNamespaceManager(document)) != null;
        }

        /// <summary>
        /// The key name of the first encrypted key, or null.
        /// </summary>
        public static string GetKeyName(XmlDocument document)
        {
            var node = document?.SelectSingleNode("//xe:EncryptedKey/ds:KeyInfo/ds:KeyName", CreateNamespaceManager(document));
            return node == null ? null : node.InnerText;
        }

        /// <summary>
        /// Decrypts the document in place with the RSA key of the key container.
        /// </summary>
        public static void Decrypt(XmlDocument document, string keyContainer)
        {
            new DecryptXmlCommand { Document = document, KeyName = keyContainer }.Execute();
        }

        private static XmlNamespaceManager CreateNamespaceManager(XmlDocument document)
        {
            var namespaceManager = new XmlNamespaceManager(document.NameTable);
            namespaceManager.AddNamespace("xe", XmlEncNamespace);
            namespaceManager.AddNamespace("ds", XmlDsigNamespace);
            return namespaceManager;
        }
    }
}
