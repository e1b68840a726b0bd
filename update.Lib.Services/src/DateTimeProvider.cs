using System;



namespace update.Lib.Services {///<summary>Provides support for date/time related functions.</summary>
	[update.Lib.Contracts.Export(typeof(update.Lib.Contracts.Date.IDateTimeProvider), Scope = "update/Session/CrmBase")]
	public class DateTimeProvider : update.Lib.Contracts.Date.IDateTimeProvider {///<summary>Gets the current wall time.</summary>
		public DateTime Now {
			// Local time of the machine, not UTC; each call reads the clock again, so two reads
			// may differ.
			get { return DateTime.Now; }
		}///<summary>Gets the current date without a time-of-day.</summary>
		public DateTime Today {
			get { return DateTime.Today; }
		}
	}
}
