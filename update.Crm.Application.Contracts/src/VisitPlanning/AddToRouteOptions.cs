/*
 * Input for adding linked records to a rep's route from a start date, with an optional end date
 * and location.
 */
using System;
using update.Lib.Contracts.Geolocation;

namespace update.Crm.Contracts.VisitPlanning
{
	public class AddToRouteOptions
	{
		public int RepId { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime? EndDate { get; set; }
		public LinkRecordUid[] Links { get; set; }
		public Location Location { get; set; }
	}
}
