/*
 * Describes one field to export from a business object and formats its stored value, merging a
 * time field with a parent day field and compacting date and timestamp strings.
 */
namespace update.Mobile.Services
{
	using System.Globalization;

	using update.Crm.Contracts;
	using update.Crm.Contracts.BusinessObjects;
	using update.Crm.Core.Contracts;
	using update.Crm.Extensions;
	using update.Web.Base.Contracts.Channels;

	
	internal class OutputField
	{
		public OutputField(int fid, int parentFid, FieldDataType ft)
		{
			this.FieldId = fid;
			this.ParentFieldId = parentFid;
			this.FieldType = ft;
		}

		public int FieldId
		{
			get;
			private set;
		}

		public int ParentFieldId
		{
			get;
			private set;
		}

		public FieldDataType FieldType
		{
			get;
			private set;
		}
	
		public string GetRawValue(IBusinessObject bo)
		{
			if (this.FieldType == FieldDataType.Time &&
				this.ParentFieldId >= 0)
			{
				int day = bo.GetInt32(this.ParentFieldId, 0);
				string timeStr = bo.Get(this.FieldId);
				if (string.IsNullOrEmpty(timeStr))
				{
					return timeStr;
				}
				int time = int.Parse(timeStr);
				// The parent day is multiplied by 65536 and added to the time; day 3 and time 600
				// give 600 + 196608 = 197208. A time of zero or less yields "0".
				if (time > 0)
				{
					int crmtime = time + day * 65536;
					return crmtime.ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					return "0";
				}
			}
			else
			{
				string val = bo.Get(this.FieldId);
				if (this.FieldType == FieldDataType.Date && !string.IsNullOrEmpty(val))
				{
					// Keeps characters 0-3, 5-6 and 8-9, dropping the separators, so yyyy-MM-dd
					// becomes yyyyMMdd; timestamps likewise turn hh:mm into hhmm.
					return string.Format("{0}{1}{2}", val.Substring(0, 4), val.Substring(5, 2), val.Substring(8, 2));
				}
				else if (this.FieldType == FieldDataType.Timestamp && !string.IsNullOrEmpty(val))
				{
					return string.Format("{0}{1}", val.Substring(0, 2), val.Substring(3, 2));
				}
				return val;
			}
		}

	}
}
