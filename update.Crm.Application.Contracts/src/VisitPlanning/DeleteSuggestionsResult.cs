/*
 * Collects the outcome of deleting suggestions: business errors plus one delete result per record
 * uid.
 */
using System.Collections.Generic;
using update.Lib.Contracts.Exceptions;
using update.Crm.Contracts.Services;

namespace update.Crm.Contracts.VisitPlanning
{
	public class DeleteSuggestionsResult
	{
		public DeleteSuggestionsResult()
		{
			Errors = new List<BusinessLogicException>();
			// The dictionary has a private setter, so callers fill this instance's dictionary
			// instead of replacing it.
			CrudDeleteResults = new Dictionary<RecordUid, CrudDeleteResult>();
		}

		public IList<BusinessLogicException> Errors { get; set; }

		public IDictionary<RecordUid, CrudDeleteResult> CrudDeleteResults { get; private set; }
	}

}
