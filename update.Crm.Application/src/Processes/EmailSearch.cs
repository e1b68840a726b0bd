/*
 * Searches records by e-mail address through the inherited FindPhoneNumberOrEmail, using the base
 * class's FuzzySearch, MaxRows and SkipRows settings. The found record uids are turned into a
 * result set by BuildResults.
 */
using System;

using update.Lib;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

using update.Crm.Contracts;
using update.Crm.Core.Contracts;
using update.Crm.Data;
using update.Crm.Links;
using update.Crm.Lib;

namespace update.Crm.Processes {
	public class EmailSearch: PhoneEmailSearchBase {
		#region Methods

		public virtual PhoneEmailSearchResults Find(IServiceLocator services, string email) {
			if(email == null) { throw new ArgumentNullException("email"); }

			var found = FindPhoneNumberOrEmail(services, email, true, FuzzySearch, MaxRows, SkipRows);
			// No match gives an empty result with a null ResultSet and both flags false, not null.
			if(found == null) { return new PhoneEmailSearchResults(); }

			return new PhoneEmailSearchResults {
				ResultSet = BuildResults(services, found.RecordUids),
				SimilarResults = found.SimilarResults,
				MoreRowsExist = found.MoreRowsExist
			};
		} // Find(services, email)

		#endregion
	} // class EmailSearch
} // namespace update.Crm.Processes
