/*
 * Holds test records grouped by info area and maps between record keys and UIDs by scanning every
 * record in order, so each lookup takes time linear in the record count.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.Data.Tests
{
	public sealed class TestDataSet
	{
		public IList<TestDataSetInfoArea> InfoAreas { get; set; }

		[Volatile]
		public IEnumerable<TestDataSetRecord> Records
		{
			get
			{
				// Null info area lists or null record lists are skipped, so the sequence is empty
				// rather than throwing.
				if (null != InfoAreas)
					foreach (var infoArea in InfoAreas)
						if (null != infoArea.Records)
							foreach (var record in infoArea.Records)
								yield return record;
			}
		}

		public RecordUid GetUid(string key)
		{
			foreach (var record in Records)
				if (record.Key == key)
					return record.Uid;
			// When keys repeat, the first match wins; no match gives RecordUid.Invalid.
			return RecordUid.Invalid;
		}

		public string GetKey(RecordUid uid)
		{
			foreach (var record in Records)
				if (record.Uid == uid)
					return record.Key;
			return null;
		}

		public IList<RecordUid> GetUids(string[] keys)
		{
			// Keys map in order; a key that is not found yields RecordUid.Invalid at its position.
			return keys.Select(GetUid).ToList();
		}
	}
}
