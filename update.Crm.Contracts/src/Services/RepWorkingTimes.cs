/*
 * Maps each weekday of one rep to its WorkingTimes and stores a calendar name alongside.
 */
using System;
using System.Collections.Generic;

namespace update.Crm.Contracts.Services
{
	public class RepWorkingTimes
	{
		public int RepId { get; set; }

		public string Calendar { get; set; }

		public IDictionary<DayOfWeek, WorkingTimes> Days { get; set; }
	}
}
