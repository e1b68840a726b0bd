/*
 * Holds one info area's column names and its test records, each with a UID, key and values.
 * Cloning an info area copies its column array and clones every record into a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using update.Lib.Contracts;

namespace update.Crm.Contracts.Data.Tests
{
	public sealed class TestDataSetInfoArea : ICloneable
	{
		public string InfoAreaId { get; set; }

		public string[] Columns { get; set; }

		public IList<TestDataSetRecord> Records { get; set; }
		public object Clone()
		{
			IList<TestDataSetRecord> records = null;
			if (Records != null)
				records = Records.Select((record) => (TestDataSetRecord)record.Clone()).ToList();
			return new TestDataSetInfoArea
			{
				InfoAreaId = InfoAreaId,
				Columns = Columns == null ? null : (string[])Columns.Clone(),
				Records = records
			};
		}
	}

	public sealed class TestDataSetRecord : ICloneable
	{
		[Volatile]
		public TestDataSetInfoArea InfoArea { get; set; }
		public RecordUid Uid { get; set; }
		public string Key { get; set; }
		public string[] Values { get; set; }
		public object Clone()
		{
			return new TestDataSetRecord
			{
				InfoArea = InfoArea,
				Uid = Uid,
				Key = Key,
				Values = Values == null ? null : (string[])Values.Clone()
			};
		}
	}
}
