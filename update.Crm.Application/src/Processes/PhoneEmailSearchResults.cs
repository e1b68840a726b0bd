/*
 * Holds a phone or e-mail search outcome: result set, similarity flag and more-rows flag.
 */
using update.Crm.Contracts.Data;

namespace update.Crm.Processes {
	public class PhoneEmailSearchResults {
		public IQueryResultSet ResultSet { get; set; }
		public bool SimilarResults { get; set; }
		public bool MoreRowsExist { get; set; }
	}
}
