/*
 * Walks configuration identity hierarchies that are linked from child to parent through Parent,
 * with null marking the root. RootConfigId climbs to the root, ChainToRoot lazily yields a node
 * followed by each of its ancestors, and both SkipUntil overloads climb to the first node whose
 * ConfigId matches. Every walk starts at the node passed in and only ever moves toward the root,
 * never down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;

namespace update.Configuration.Extensions
{
    /// <summary>IConfigAndVerticalId extension methods.</summary>
    static class ConfigAndVerticalIdExtensions
    {
        /// <summary>Returns the first/bottom identity in an identity hierarchy,</summary>
        /// <param name="hierarchy">The identity hierarchy.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static IConfigAndVerticalId First(this IConfigAndVerticalIdHierarchy hierarchy)
        {
            // The node passed in is returned as it is, with no walk up the hierarchy.
            return hierarchy;
        }

        /// <summary>
        /// There is no null check, so a null hierarchy throws on its first Parent access. For a
        /// chain 7 → 3 → 1, the loop steps up twice and returns 1.
        /// </summary>
        public static Int32 RootConfigId(this IConfigAndVerticalIdHierarchy hierarchy)
        {
            for (;;)
            {
                if (hierarchy.Parent == null)
                {
                    return hierarchy.ConfigId;
                }
                hierarchy = hierarchy.Parent;
            }
        }

        public static IEnumerable<IConfigId> ChainToRoot(this IConfigIdHierarchy configs)
        {
            if (configs == null)
            {
                yield break;
            }

            // The starting node is yielded before its ancestors, so a chain 7 → 3 yields 7 and
            // then 3.
            yield return configs;
            while (configs.Parent != null)
            {
                var parent = configs.Parent;
                yield return parent;
                configs = parent;
            }
        }

        public static IConfigIdHierarchy SkipUntil(this IConfigIdHierarchy configs, Int32 configId)
        {
            if (configs == null)
            {
                return null;
            }

            if (configs.ConfigId != configId)
            {
                // The recursion ends at the null parent above the root when no node matches. For a
                // chain 7 → 3 → 1, SkipUntil(3) returns node 3, while SkipUntil(5) returns null.
                return configs.Parent.SkipUntil(configId);
            }

            return configs;
        }

        /// <summary>The same walk as for <see cref="IConfigIdHierarchy"/>, keeping the vertical.</summary>
        public static IConfigAndVerticalIdHierarchy SkipUntil(this IConfigAndVerticalIdHierarchy configs, Int32 configId)
        {
            // This is a loop form of the recursive overload and returns null the same way when the
            // id is absent.
            while (configs != null && configs.ConfigId != configId)
            {
                configs = configs.Parent;
            }

            return configs;
        }
    }
}
