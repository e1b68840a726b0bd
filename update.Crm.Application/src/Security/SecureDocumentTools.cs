/*
 * Turns a security-options XML string into StoreDocumentOptions, and null or empty input gives
 * default options. Each child of the SecurityOptions root is scanned. An Encrypt element whose
 * method attribute equals "Update/Server", ignoring case, sets the encryption certificate from its
 * CertificateReference child. Other elements are ignored, and a later matching Encrypt overwrites
 * an earlier one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

using update.Lib.Contracts.Services;
using update.Lib.Xml;

using update.Crm.Core.Contracts;


namespace update.Crm.Security {
	public static class SecureDocumentTools {
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "services")]
		public static StoreDocumentOptions XmlToStoreDocumentOptions(IServiceLocator services, string securityOptionsXml) {
			var result = new StoreDocumentOptions();

			if(String.IsNullOrEmpty(securityOptionsXml)) { return result; }

			var document = new XmlDocument();
			// Malformed XML makes LoadXml throw an XmlException to the caller.
			document.LoadXml(securityOptionsXml);
			var nodeList = document.SelectNodes("SecurityOptions/*");
			if(nodeList == null) { return result; }
			foreach(XmlNode node in nodeList) {
				var name = node.LocalName;
				if(name == "Encrypt") {
					var method = node.GetAttributeValue("method");
					if(String.Compare(method, "Update/Server", StringComparison.OrdinalIgnoreCase) == 0) {
						result.EncryptionCertificate = CertificateTools.XmlToCertificateReference(node.SelectSingleNode("CertificateReference"));
						continue;
					}
				}
			} // foreach(node)

			return result;
		} // XmlToStoreDocumentOptions(services, securityOptionsXml)
	} // class SecureDocumentTools
}
