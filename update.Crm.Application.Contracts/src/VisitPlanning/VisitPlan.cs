/*
 * A rep's visit plan for one date, holding the rep's optional location and an ordered list of
 * visit items. Each item carries its related record uids, times, route and distance data, and
 * annotations. VisitPlanItemAnnotation attaches text and a quality score to an item.
 */
using System;
using System.Collections.Generic;
using update.Lib.Contracts;
using update.Lib.Contracts.Geolocation;

namespace update.Crm.Contracts.VisitPlanning
{
	public class VisitPlan
	{
		public int RepId { get; set; }

		public DateTime Date { get; set; }

		/// <summary>
		/// Nullable, so a plan can exist with no known rep location.
		/// </summary>
		public Location? RepLocation { get; set; }

		public IList<VisitPlanItem> Visits { get; set; }
	}

	public class VisitPlanItem
	{
		[Volatile]
		public bool IsVirtualOrigin
		{
			get
			{
				// True only for an origin item with zero duration that has a valid own Uid and no
				// valid contact, person or company uid. For example, IsOrigin true, StartDate
				// equal to EndDate, a valid Uid and the other three uids invalid gives true, while
				// a valid CompanyUid alone makes it false.
				var virtualOrigin = IsOrigin && StartDate == EndDate && Uid.IsValid && !ContactUid.IsValid && !PersonUid.IsValid && !CompanyUid.IsValid;
				return virtualOrigin;
			}
		}

		public RecordUid Uid { get; set; }

		public RecordUid ContactUid { get; set; }

		public RecordUid PersonUid { get; set; }

		public RecordUid CompanyUid { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		public bool IsOrigin { get; set; }

		public bool IsPartOfRoute { get; set; }

		public double Distance { get; set; }

		public TimeSpan JourneyTime { get; set; }

		/// <summary>
		/// Nullable, so an item may have no known position.
		/// </summary>
		public Location? Location { get; set; }

		public IList<VisitPlanItemAnnotation> Annotations { get; set; }

		public bool Generated { get; set; }

		public bool IsModified { get; set; }
	}

	public class VisitPlanItemAnnotation
	{
		public RecordUid Uid { get; set; }

		public string Text { get; set; }

		public int Quality { get; set; }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
		public Catalogs.AnnotationType Type { get; set; }
	}
}
