/*
 * Lazy LINQ helpers that map business objects through As<TOut> and keep the first element for each
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts.BusinessObjects;

namespace update.Crm.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TOut> As<TOut>(this IEnumerable<IBusinessObject> bos) where TOut : IBusinessObject
        {
            return bos.Select(bo => bo.As<TOut>());
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // The key set is created once per call and fills during enumeration, so the result is
            // meant to be enumerated once.
            var keys = new HashSet<TKey>();
            return source.Where(x => keys.Add(keySelector(x)));
        }
    }
}
