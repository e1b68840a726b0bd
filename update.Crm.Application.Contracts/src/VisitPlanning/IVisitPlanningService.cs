/*
 * Visit planning service providing commands plus two route calls: adding returns a non-null item,
 * while removing may return null.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Contracts.VisitPlanning
{
    public interface IVisitPlanningService : ICommandProvider<object>
    {
        [NotNull]
        VisitPlanItem AddToRoute(AddToRouteOptions options);

        [CanBeNull]
        VisitPlanItem RemoveFromRoute(RemoveFromRouteOptions options);
    }
}
