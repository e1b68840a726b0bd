using System;
using update.Crm.Contracts.Catalogs;

namespace update.Crm.Contracts.Services
{
	public class ScheduleRequest
	{
		public ScheduleRequest()
		{
			TodoType = TodoType.Calculation;
		}

		public TodoType TodoType { get; set; }

		public DateTime Due { get; set; }

		public string Request { get; set; }
	}
}
