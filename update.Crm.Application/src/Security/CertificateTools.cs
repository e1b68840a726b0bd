/*
 * Reads a certificate reference from an XML element. The store attribute and the inner text become
 * store and value, and an optional valueType attribute is parsed by name into
 * CertificateValueType. Null input and non-element nodes give null.
 */
using System;
using System.Xml;

using update.Lib;
using update.Lib.Contracts.Services;
using update.Lib.Xml;

using update.Crm.Extensions;

using update.Crm.Core.Contracts;

namespace update.Crm.Security {
	public static class CertificateTools {
		#region Methods

		internal static CertificateReference XmlToCertificateReference(XmlNode node) {
			if(node == null) { return null; }
			if(node.NodeType != XmlNodeType.Element) { return null; }

			var result = new CertificateReference {
				Store = node.GetAttributeValue("store")
			};

			var certificateValueType = node.GetAttributeValue("valueType");
			if(!String.IsNullOrEmpty(certificateValueType)) {
				// A name that is not a CertificateValueType member makes Enum.Parse throw
				// ArgumentException.
				result.ValueType = (CertificateValueType)Enum.Parse(typeof(CertificateValueType), certificateValueType);
			}
			result.Value = node.InnerText;

			return result;
		} // XmlToCertificateReference(node)

		#endregion
	} // class CertificateTools
} // namespace update.Crm.Security
