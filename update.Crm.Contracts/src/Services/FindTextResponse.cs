/*
 * Holds a text and the field uids recorded as its usages.
 */
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	public class FindTextResponse
	{
		public string Text { get; set; }
		public IList<FieldUid> Usages { get; set; }
	}
}
