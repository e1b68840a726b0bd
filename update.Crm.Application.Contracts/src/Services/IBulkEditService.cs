/*
 * Supports editing many records at once: the editable field ids of a FieldControl, and a map from
 * field id to text built from several record uids.
 */
using System.Collections.Generic;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Services
{
	public interface IBulkEditService
		{
		IEnumerable<int> GetEditableFields(FieldControl fieldControl);
		IDictionary<int, string> BuildValues(string infoAreaId, IEnumerable<RecordUid> uids, IEnumerable<int> visibleFieldIds);
		}
}
