/*
 * Holds two flags read from the Enabled and IncludeSelectStatements attributes of an XML node;
 * each read passes the flag's current value along.
 */
using System.Xml;
using update.Lib.Xml;

namespace @update.Configuration.Data {
	internal class StatementProtocolSettings {
		public bool Enabled { get; private set; }
		public bool IncludeSelectStatements { get; set; }

		public void Load(XmlNode node) {
			Enabled = node.GetElementAs("@Enabled", Enabled);
			IncludeSelectStatements = node.GetElementAs("@IncludeSelectStatements", IncludeSelectStatements);
		}
	}
}
