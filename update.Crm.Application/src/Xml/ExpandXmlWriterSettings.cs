/*
 * Adds expand-export switches for the field-control configuration and variables, plus a caption
 * that overrides the view's table caption when set.
 */
using update.Lib.Xml;

namespace update.Crm.Xml {
	public class ExpandXmlWriterSettings: XmlWriterSettingsBase {
		public bool EmitConfiguration { get; set; }

		public bool EmitVariables { get; set; }
		public string Caption { get; set; }
	} // class ExpandXmlWriterSettings
} // namespace update.Crm.Xml
