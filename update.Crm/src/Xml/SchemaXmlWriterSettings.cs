/*
 * Holds the service locator for schema writers; null means the default locator.
 */
namespace update.Crm.Xml {
	using update.Lib.Contracts.Services;

	public class SchemaXmlWriterSettings {
		public IServiceLocator Services { get; set; }
	}
}
