using System.IO;
using System.Xml;

namespace update.Crm.Contracts.Services
{
	/// <summary>
	/// Interface für den Prozessor, welcher das Einspielen von XML-Tests übernimmt.
	/// </summary>
	public interface IXmlProcessor
	{
		/// <summary>
		/// Nimmt als Eingabe XML-Source-Daten und produziert als Ausgabe XML-Source-Daten.
		/// </summary>
		/// <param name="input">Die XML-Source-Eingabe.</param>
		/// <param name="output">Die XML-Source-Ausgabe.</param>
		void Process(Stream input, XmlWriter output);
	}
}
