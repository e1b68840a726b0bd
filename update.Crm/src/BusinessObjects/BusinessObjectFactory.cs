/*
 * Creates and clones business objects of a requested type by calling one of its constructors
 * through a compiled delegate, built once per type and cached. The first overload looks up
 * `_creators` and, on a miss, has CreateCreator find a constructor taking (IInfoAreaService,
 * string) and compile a call to it. The cloning overload does the same with `_cloners`,
 * CreateCloner and a constructor taking IBusinessObject. Both caches are static, so every caller
 * in the process shares them. A type without the required constructor gets an ArgumentException on
 * first use and is not cached.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;

using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib;

namespace update.Crm.BusinessObjects
{
    /// <summary>
    /// Provides helper methods for creating business objects.
    /// </summary>
    public static class BusinessObjectFactory
    {
        /// <summary>
        /// Wraps a call to T's single-argument IBusinessObject constructor; `out T` lets a delegate
        /// for a derived type be used where a base type is expected.
        /// </summary>
        private delegate T BusinessObjectCloner<out T>(IBusinessObject bo);

        /// <summary>
        /// The parameter order matches the constructor signature that CreateCreator searches for:
        /// info area service first, then the name.
        /// </summary>
        private delegate T BusinessObjectCreator<out T>(
            IInfoAreaService infoAreaService,
            string defaultsName);

        [SuppressMessage(
            "StyleCop.CSharp.MaintainabilityRules",
            "SA1119:StatementMustNotUseUnnecessaryParenthesis",
            Justification = "Reviewed. Suppression is OK here.")]
        public static T CreateBusinessObject<T>(
            IInfoAreaService infoArea,
            string defaultsName = null)
            where T : IBusinessObject
        {
            // Held as object because one dictionary stores delegates of many closed generic types;
            // the cast below restores the typed delegate.
            object creator;

            Type type = typeof(T);
            if (!_creators.TryGetValue(type, out creator))
            {
                lock (_creators)
                {
                    // Checked again under the lock so a thread that waited here does not compile a
                    // second delegate for a type another thread has just added.
                    if (!_creators.TryGetValue(type, out creator))
                    {
                        creator = CreateCreator<T>();
                        _creators[type] = creator;
                    }
                }
            }

            if (creator == null)
            {
                throw new NotSupportedException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to create business object! Don't know how to create business objects of type '{0}'.",
                        typeof(T).Name));
            }

            // For BusinessObjectBase types, the string reaches the constructor's template name, so
            // null or empty skips applying a template.
            return ((BusinessObjectCreator<T>)creator)(infoArea, defaultsName);
        }

        [SuppressMessage(
            "StyleCop.CSharp.MaintainabilityRules",
            "SA1119:StatementMustNotUseUnnecessaryParenthesis",
            Justification = "Reviewed. Suppression is OK here.")]
        public static T CreateBusinessObject<T>(IBusinessObject bo)
            where T : IBusinessObject
        {
            object cloner;

            Type type = typeof(T);
            if (!_cloners.TryGetValue(type, out cloner))
            {
                lock (_cloners)
                {
                    // Same double-checked pattern as the creator cache, so each type's cloner is
                    // compiled at most once.
                    if (!_cloners.TryGetValue(type, out cloner))
                    {
                        cloner = CreateCloner<T>();
                        _cloners[type] = cloner;
                    }
                }
            }

            if (cloner == null)
            {
                throw new NotSupportedException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to create cloned business object! Don't know how to clone business objects of type '{0}'.",
                        typeof(T).Name));
            }

            // For constructors chaining to BusinessObjectBase(IBusinessObject), the result shares
            // the source's field value store through Attach rather than copying it.
            return ((BusinessObjectCloner<T>)cloner)(bo);
        }

        /// <summary>
        /// NonPublic in the binding flags lets protected and private cloning constructors be found
        /// as well as public ones.
        /// </summary>
        private static BusinessObjectCloner<T> CreateCloner<T>()
        {
            Type type = typeof(T);

            // use reflection to find constructor
            ConstructorInfo ci = type.GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                null,
                new Type[] { typeof(IBusinessObject) },
                null);
            // Throwing here leaves the cache untouched, so each later call for the same type
            // repeats the lookup and throws again.
            if (ci == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to create business object cloner! Business object '{0}' does not implement the required cloning constructor.",
                        type.FullName));
            }

            // Builds the expression `bo => new T(bo)`. Compiling it once yields a direct
            // constructor call instead of a reflection Invoke on every clone.
            ParameterExpression bo = Expression.Parameter(typeof(IBusinessObject));
            NewExpression newExpression = Expression.New(ci, bo);

            LambdaExpression lambda = Expression.Lambda(typeof(BusinessObjectCloner<T>), newExpression, bo);
            return (BusinessObjectCloner<T>)lambda.Compile();
        }

        private static BusinessObjectCreator<T> CreateCreator<T>()
        {
            Type type = typeof(T);

            // use reflection to find constructor
            ConstructorInfo ci = type.GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance,
                null,
                new Type[] { typeof(IInfoAreaService), typeof(string) },
                null);
            if (ci == null)
            {
                throw new ArgumentException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Failed to create business object creator! Business object '{0}' does not implement the required constructor.",
                        type.FullName));
            }

            // Two parameters, both bound to the constructor in declaration order, give `(infoArea,
            // defaultsName) => new T(infoArea, defaultsName)`.
            ParameterExpression infoArea = Expression.Parameter(typeof(IInfoAreaService));
            ParameterExpression defaultsName = Expression.Parameter(typeof(string));
            NewExpression newExpression = Expression.New(ci, infoArea, defaultsName);

            LambdaExpression lambda = Expression.Lambda(
                typeof(BusinessObjectCreator<T>), newExpression, infoArea, defaultsName);
            return (BusinessObjectCreator<T>)lambda.Compile();
        }

        /// <summary>
        /// These concurrent dictionaries are only written under a lock on themselves, and the first
        /// TryGetValue in each method reads them without that lock, which they allow.
        /// </summary>
        private static readonly IDictionary<Type, object> _cloners = new ConcurrentDictionary<Type, object>();
        private static readonly IDictionary<Type, object> _creators = new ConcurrentDictionary<Type, object>();
    }
}
