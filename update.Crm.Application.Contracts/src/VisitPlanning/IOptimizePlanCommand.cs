/*
 * Configures a command whose result is an OptimizedVisitPlan for one rep on one date, cancellable
 * through its token.
 */
using System;
using System.Threading;
using update.Lib.Contracts;

namespace update.Crm.Contracts.VisitPlanning
{
    public interface IOptimizePlanCommand : ICommand<OptimizedVisitPlan>
    {
        int RepId { get; set; }

        DateTime Date { get; set; }

        CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Four separate double weights, one per factor.
        /// </summary>
        double ImpactOfWaitingTime { get; set; }
        double ImpactOfTravelDistance { get; set; }
        double ImpactOfTravelTime { get; set; }
        double ImpactOfAnnotations { get; set; }
    }
}
