/*
 * Toggles profiling and writes a profile snapshot as plain text or as XML.
 */
using System.IO;
using System.Xml;

namespace update.Crm.Contracts.Services
{
	public interface IDiagnosticsService
	{
		bool EnableProfiling { get; set; }

		void WriteProfileSnapshot(TextWriter writer);

		void WriteProfileSnapshot(XmlWriter writer);
	}

}
