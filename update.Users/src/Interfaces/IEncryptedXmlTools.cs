/*
 * Tells whether a loaded users document is encrypted, and under which key name.
 */
using System.Xml;

namespace update.Users.Interfaces
{
	interface IEncryptedXmlTools
	{
		bool IsEncrypted(XmlDocument document);
		string GetKeyName(XmlDocument document);
	}
}
