/*
 * Combines boolean expression trees so that filters can be built step by step and still passed to
 * a LINQ provider as a single lambda. True and False give neutral seeds for And and Or chains.
 * Each combinator keeps the first expression's parameter and invokes the second expression against
 * it.
 */
namespace Belnevo.NotificationsEngine.PersistenceModel.NHibernate
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;

    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>() { return f => true; }
        public static Expression<Func<T, bool>> False<T>() { return f => false; }

        public static Expression<Func<T, bool>> Or<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2)
        {
            // Invoking expr2 with expr1's parameter makes both halves read the same lambda
            // parameter, so the second lambda's own parameter never appears in the result.
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            // The returned body is expr1 || expr2. Seeded with False it reduces to the ored terms,
            // e.g. false || a || b behaves as a || b.
            return Expression.Lambda<Func<T, bool>>
                (Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(
            this Expression<Func<T, bool>> expr1,
            Expression<Func<T, bool>> expr2)
        {
            // This uses the same parameter rebinding as Or but joins with &&, so a True seed is
            // neutral here.
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>
                (Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }
    }
}
