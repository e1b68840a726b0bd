/*
 * Resolves entities of one type across a configuration and its chain of parents, either from
 * per-configuration caches or straight from the database, depending on the effective cache policy
 * in the lookup options. GetCollections is the shared source: it yields one collection per level,
 * nearest configuration first. The name and id lookups, merging and replacement all walk it in
 * that order, so a child's entity shadows a parent's entity of the same name. Uncached lookups
 * open a database connection and read level by level instead. State and replacement operations
 * demand cached mode and throw otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using update.Configuration.Contracts;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Extensions;

namespace update.Configuration.Entities
{
    internal static class EntityHierarchy
    {

        /// <summary>
        /// Combined entities from all levels of the hierarchy as an enumerable according to the options.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public static IEnumerable<T> GetEntities<T>(this IConfiguration config, EntityLookupOptions<T> options)
            where T : EntityBase, new()
        {
            // Collections come nearest first, so MergeByName keeps a child's entity and drops any
            // same-named one from an ancestor. Nothing is read until the result is enumerated.
            return MergeByName(GetCollections(config, options));
        }

        /// <summary>
        /// All entities from all levels of hierarchy as an enumerable according to the options, yielding the entity with the given name, until done.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        /// <param name="name"></param>
        /// <param name="options"></param>
        /// <returns>IEnumerable</returns>
        public static IEnumerable<T> GetEntities<T>(this IConfiguration config, string name,
            EntityLookupOptions<T> options, Func<T, bool> untilPredicate = null) where T : EntityBase, new()
        {
            // With only this configuration in scope, TryGetByName gives at most one entity, and
            // untilPredicate is never consulted.
            if (options.Scope == EntityLookupScope.ThisConfigurationOnly)
            {
                T entity;
                if (TryGetByName(config, name, options, out entity))
                {
                    yield return entity;
                }
            }
            else if (options.CachePolicy.GetEffective() == CachePolicy.Cached)
            {
                // Each level contributes at most one entity of the given name. The entity is
                // yielded before untilPredicate is checked, so the match that stops the walk is
                // still returned. Example: child and parent both define X and the predicate
                // accepts the child's X, so only the child's X is yielded.
                IEnumerable<IEntityCollection<T>> collections = GetCollections(config, options);
                foreach (IEntityCollection<T> collection in collections)
                {
                    T entity;
                    if (collection.TryGetByName(name, out entity))
                    {
                        yield return entity;
                        if (untilPredicate != null && untilPredicate(entity))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // The connection stays open while the caller enumerates and is disposed when
                // enumeration ends or the enumerator is disposed, as foreach does. Any scope other
                // than ThisConfigurationOnly reaches this branch, so the whole parent chain up to
                // the root is read.
                using (var con = Database.OpenConnection())
                {
                    while (config != null)
                    {
                        T entity = con.ReadByName<T>(config, name);
                        if (entity != null)
                        {
                            yield return entity;
                            if (untilPredicate != null && untilPredicate(entity))
                            {
                                break;
                            }
                        }
                        config = config.Parent;
                    }
                }
            }
        }

        /// <summary>
        /// Gives the non-null entity collections for this configuration and potentially its ancestors.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        /// <param name="options"></param>
        /// <returns>IEnumerable</returns>
        public static IEnumerable<IEntityCollection<T>> GetCollections<T>(this IConfiguration config,
            EntityLookupOptions<T> options) where T : EntityBase, new()
        {
            Configuration conf = config as Configuration;
            // Cached path: yields each level's cached collection, empty ones included, and skips
            // only levels whose cache is null.
            if (options.CachePolicy.GetEffective() == CachePolicy.Cached && conf != null)
            {
                IEntityCollection<T> coll = conf.GetCachedEntities<T>();
                if (coll != null)
                {
                    yield return coll;
                }
                if (options.Scope == EntityLookupScope.ThisOrParentConfiguration)
                {
                    Configuration parent = config.Parent as Configuration;
                    // The climb stops at the first ancestor that is not a Configuration, even if
                    // further ancestors exist above it.
                    while (parent != null)
                    {
                        coll = parent.GetCachedEntities<T>();
                        if (coll != null)
                        {
                            yield return coll;
                        }
                        config = parent;
                        parent = config.Parent as Configuration;
                    }
                }
            }
            else
            {
                // Uncached path: builds a fresh collection from Find<T> for each level and yields
                // it only when it holds at least one entity, so callers never see empty levels
                // here.
                IEntityCollection<T> coll = EntityCollection.Create(((Configuration)config).Find<T>());
                coll.Build(config);
                if (coll.Count > 0)
                {
                    yield return coll;
                }
                if (options.Scope == EntityLookupScope.ThisOrParentConfiguration)
                {
                    while (config.Parent != null)
                    {
                        IConfiguration parent = config.Parent;
                        coll = EntityCollection.Create(((Configuration)parent).Find<T>());
                        coll.Build(parent);
                        if (coll.Count > 0)
                        {
                            yield return coll;
                        }
                        config = parent;
                    }
                }
            }
        }

        /// <summary>
        /// Guards the operations that rely on cached collections. The check uses the effective
        /// policy, so a default policy passes only if it resolves to Cached.
        /// </summary>
        private static void AssertCachedMode<T>(EntityLookupOptions<T> options) where T : EntityBase, new()
        {
            if (options.CachePolicy.GetEffective() != CachePolicy.Cached)
            {
                throw new InvalidOperationException("This operation only works in cached mode.");
            }
        }

        /// <summary>
        /// Lists the configurations in scope, starting with config itself. The parent is read
        /// before each yield, so the walk continues from the parent the configuration had when it
        /// was reached, even if the caller changes it while iterating. With parent scope a null
        /// config yields nothing; with any other scope the null is yielded as is.
        /// </summary>
        public static IEnumerable<IConfiguration> GetConfigurations(IConfiguration config, EntityLookupScope scope)
        {
            if (scope == EntityLookupScope.ThisOrParentConfiguration)
            {
                while (config != null)
                {
                    IConfiguration nextParent = config.Parent;
                    yield return config;
                    config = nextParent;
                }
            }
            else
            {
                yield return config;
            }
        }

        /// <summary>
        /// Find a entity from all levels of hierarchy as an enumerable according to the options.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        /// <param name="name"></param>
        /// <param name="options"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#")]
        public static bool TryGetByName<T>(this IConfiguration config, string name,
            EntityLookupOptions<T> options, out T entity) where T : EntityBase, new()
        {
            // On a miss entity stays default(T), which is null because T is a class.
            entity = default(T);
            if (options.CachePolicy.GetEffective() == CachePolicy.Cached)
            {
                foreach (IEntityCollection<T> collection in GetCollections(config, options))
                {
                    // The first level holding the name wins. A lazily loadable entity that is not
                    // loaded yet is loaded before it is handed out.
                    if (collection.TryGetByName(name, out entity))
                    {
                        ILazyLoadableEntity lazyEntity = entity as ILazyLoadableEntity;
                        if (lazyEntity != null && !lazyEntity.IsLoaded)
                        {
                            EntityTools.LoadEntity(entity);
                        }
                        return true;
                    }
                }
            }
            else
            {
                using (var con = Database.OpenConnection())
                {
                    // Uncached: this configuration is read first, and each parent is then read in
                    // turn only when the scope includes parents. The first non-null row wins.
                    T dbEntity = con.ReadByName<T>(config, name);
                    if (dbEntity != null)
                    {
                        entity = dbEntity;
                        return true;
                    }
                    if (options.Scope == EntityLookupScope.ThisOrParentConfiguration)
                    {
                        while (config.Parent != null)
                        {
                            dbEntity = con.ReadByName<T>(config.Parent, name);
                            if (dbEntity != null)
                            {
                                entity = dbEntity;
                                return true;
                            }
                            config = config.Parent;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Find a entity from all levels of hierarchy as an enumerable according to the options.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="config"></param>
        /// <param name="id"></param>
        /// <param name="options"></param>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static bool TryGetById<T>(this IConfiguration config, int id, EntityLookupOptions<T> options,
            out T entity) where T : EntityBase, new()
        {
            // Same search as TryGetByName, keyed by id: nearest level first, lazy entities loaded
            // on a cached hit, and database reads level by level otherwise.
            entity = default(T);
            if (options.CachePolicy.GetEffective() == CachePolicy.Cached)
            {
                foreach (IEntityCollection<T> collection in GetCollections(config, options))
                {
                    if (collection.TryGetById(id, out entity))
                    {
                        var lazyEntity = entity as ILazyLoadableEntity;
                        if (lazyEntity != null && !lazyEntity.IsLoaded)
                        {
                            EntityTools.LoadEntity(entity);
                        }
                        return true;
                    }
                }
            }
            else
            {
                using (var con = Database.OpenConnection())
                {
                    T dbEntity = con.ReadById<T>(config, id);
                    if (dbEntity != null)
                    {
                        entity = dbEntity;
                        return true;
                    }
                    if (options.Scope == EntityLookupScope.ThisOrParentConfiguration)
                    {
                        while (config.Parent != null)
                        {
                            dbEntity = con.ReadById<T>(config.Parent, id);
                            if (dbEntity != null)
                            {
                                entity = dbEntity;
                                return true;
                            }
                            config = config.Parent;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Merge entities from potentially multiple entity collections (consisting of a name), with
        /// duplicate names removed.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cs"></param>
        /// <returns></returns>
        public static IEnumerable<T> MergeByName<T>(IEnumerable<IEntityCollection<T>> cs) where T : EntityBase, new()
        {
            // Names seen so far. The first entity with a name wins, whether the duplicate comes
            // from a later collection or the same one. Example: child {A, B} and parent {B, C}
            // give A, the child's B, then C.
            var namesEmitted = new HashSet<string>();
            foreach (IEntityCollection<T> c in cs)
            {
                foreach (T entity in c)
                {
                    string name = EntityCollection<T>.GetName(entity);
                    if (!namesEmitted.Contains(name))
                    {
                        namesEmitted.Add(name);
                        yield return entity;
                    }
                }
            }
        }

        /// <summary>
        /// Classifies a name by where it is defined. Here only gives Introduced, here and in an
        /// ancestor gives Redefined, only in an ancestor gives Inherited, and nowhere gives None. A
        /// config that is not a Configuration is None. Requires cached mode.
        /// </summary>
        public static UnitState GetEntityState<T>(IConfiguration config, string name,
            EntityLookupOptions<T> options) where T : EntityBase, new()
        {
            AssertCachedMode(options);
            Configuration conf = config as Configuration;
            if (conf == null)
            {
                return UnitState.None;
            }
            else
            {
                // A level whose cache is null counts as not having the name, because the
                // null-conditional result is compared to true.
                bool presentHere = conf.GetCachedEntities<T>()?.Contains(name) == true;
                // Ancestors come from ChainToRootSkipDummy starting at the parent, and only those
                // that are Configuration instances are checked.
                bool presentInAncestors = Configuration.ChainToRootSkipDummy(config.Parent).
                    OfType<Configuration>().Any(c => c.GetCachedEntities<T>()?.Contains(name) == true);
                if (presentHere)
                {
                    if (!presentInAncestors)
                    {
                        return UnitState.Introduced;
                    }
                    else
                    {
                        return UnitState.Redefined;
                    }
                }
                else
                {
                    if (!presentInAncestors)
                    {
                        return UnitState.None;
                    }
                    else
                    {
                        return UnitState.Inherited;
                    }
                }
            }
        }

        /// <summary>
        /// Offers the entity to each collection in scope, nearest first, and stops at the first
        /// collection that accepts the replacement, so at most one level changes. False means no
        /// collection in scope took it. Requires cached mode.
        /// </summary>
        public static bool ReplaceById<T>(IConfiguration config, T entity,
            EntityLookupOptions<T> options) where T : EntityBase, new()
        {
            AssertCachedMode(options);
            foreach (IEntityCollection<T> collection in EntityHierarchy.GetCollections(config, options))
            {
                if (collection.Replace(entity))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
