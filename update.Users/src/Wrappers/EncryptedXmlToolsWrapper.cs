/*
 * Forwards the encrypted check and the key-name lookup to the static EncryptedXmlTools, so callers
 * can depend on IEncryptedXmlTools instead.
 */
using System.Xml;
using update.Lib.Cryptography;
using update.Users.Interfaces;

namespace update.Users.Wrappers
{
	class EncryptedXmlToolsWrapper : IEncryptedXmlTools
	{
		public bool IsEncrypted(XmlDocument document)
		{
			return EncryptedXmlTools.IsEncrypted(document);
		}

		public string GetKeyName(XmlDocument document)
		{
			return EncryptedXmlTools.GetKeyName(document);
		}
	}
}
