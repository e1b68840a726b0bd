/*
 * Request naming a data source together with its parameters text.
 */
namespace update.Web.Base.Contracts.Services
{
	public class DataSourceRequest
	{
		public string Source { get; set; }
		public string Parameters { get; set; } // Serialized JSON string

        public DataSourceRequest() { }
	}
}
