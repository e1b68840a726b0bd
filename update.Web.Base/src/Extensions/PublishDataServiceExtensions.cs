/*
 * Adds typed reads on top of IPublishDataService's object-based TryRead. FirstOrDefault treats a
 * stored IEnumerable<T> as a sequence to pick from, and any other stored value as a single T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using update.Web.Base.Contracts.Services;

namespace update.Web.Base.Extensions
{
    public static class PublishDataServiceExtensions
    {
        public static bool TryRead<T>(this IPublishDataService publishData, string valueName, out T value)
        {
            object valueObj;
            if (!publishData.TryRead(valueName, out valueObj))
            {
                value = default(T);
                return false;
            }
            // A direct cast, so a stored value of another type throws InvalidCastException, and a
            // stored null with a value-type T throws NullReferenceException.
            value = (T) valueObj;
            return true;
        }

        /// <summary>
        /// A missing value returns default(T), which looks the same as a stored default.
        /// </summary>
        public static T TryRead<T>(this IPublishDataService publishData, string valueName)
        {
            T value;
            publishData.TryRead(valueName, out value);
            return value;
        }

        public static T FirstOrDefault<T>(this IPublishDataService publishData, string valueName)
        {
            return publishData.FirstOrDefault<T>(valueName, null);
        }

        public static T FirstOrDefault<T>(this IPublishDataService publishData, string valueName, Func<T, bool> predicate)
        {
            object v;
            if (!publishData.TryRead(valueName, out v))
            {
                return default(T);
            }
            // For example, a stored List<string> {"a","b"} read with T = string returns "a"; a
            // stored string read with T = char returns its first character.
            var e = v as IEnumerable<T>;
            if (e != null)
            {
                if (predicate != null)
                {
                    return e.FirstOrDefault(predicate);
                }
                return e.FirstOrDefault();
            }
            // A single value is returned only if it passes the predicate, when a predicate is
            // given.
            var o = (T) v;
            if (predicate != null && !predicate(o))
            {
                return default(T);
            }
            return o;
        }
    }
}
