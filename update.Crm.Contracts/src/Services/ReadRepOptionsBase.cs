/*
 * Base for every rep reading option type shown here.
 */
using System.Xml.Serialization;
using update.Crm.Contracts.Data;

namespace update.Crm.Contracts.Services
{
	public class ReadRepOptionsBase
	{
		public bool IncludeInactive { get; set; }
		public bool IncludeInternal { get; set; }

		/// <summary>
		/// Excluded from XML serialization, so a serialized copy drops the query statement.
		/// </summary>
		[XmlIgnore]
		public IQueryStatement QueryStatement { get; set; }
	}
}
