/*
 * An optimized visit plan extends the base plan with success, modification and message flags plus
 * optimization statistics. The statistics hold counters set by the optimizer and derive two totals
 * from them.
 */
using System;
using update.Crm.Contracts.VisitPlanning;

namespace update.Crm.Contracts.VisitPlanning
{
	public class OptimizedVisitPlan : VisitPlan
	{
		public OptimizedVisitPlan()
		{
		}

		/// <summary>
		/// Copies the four base properties; Visits keeps the same list reference, so changes to it
		/// show in both plans.
		/// </summary>
		public OptimizedVisitPlan(VisitPlan plan)
		{
			RepId = plan.RepId;
			Date = plan.Date;
			RepLocation = plan.RepLocation;
			Visits = plan.Visits;
		}

		public bool Success { get; set; }
		public bool Modified { get; set; }
		public String Message { get; set; }
		public PlanOptimizationStatistics Statistics { get; set; }
	}

	public class PlanOptimizationStatistics
	{
		public DateTime Start { get; set; }
		public DateTime End { get; set; }
		public TimeSpan Duration { get; set; }


		public int ToursTotal { get; set; }

		public int ToursRejectedBecauseOfAnnotations { get; set; }
		public int ToursRejectedBecauseOfOpeningHours { get; set; }
		public int ToursRejectedBecauseOfOtherReasons { get; set; }
		public int ToursRejectedBecauseOfOverlaps { get; set; }
		public int ToursRejectedBecauseOfWorkingHours { get; set; }

		/// <summary>
		/// The sum of the five rejection counters; it is computed on each read and never stored.
		/// </summary>
		public int ToursRejectedTotal
		{
			get
			{
				return
					ToursRejectedBecauseOfAnnotations +
					ToursRejectedBecauseOfOpeningHours +
					ToursRejectedBecauseOfOtherReasons +
					ToursRejectedBecauseOfOverlaps +
					ToursRejectedBecauseOfWorkingHours;
			}
		}

		public int CostCalculationsTotal { get; set; }
		public int CostCalculationsCached { get; set; }
		public int CostCalculationsExecuted { get; set; }

		/// <summary>
		/// Calculations neither executed nor served from cache. With total 10, executed 6 and
		/// cached 3 this gives 1; if executed plus cached exceeds the total, Math.Max clamps the
		/// result to 0.
		/// </summary>
		public int CostCalculationsSkipped
		{
			get { return Math.Max(0, CostCalculationsTotal - CostCalculationsExecuted - CostCalculationsCached); }
		}
	}
}
