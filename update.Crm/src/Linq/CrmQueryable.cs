/*
 * Builds LINQ query roots over CRM info areas. Each InfoArea overload wraps a QueryProvider, bound
 * to the current session or to a given service locator, in a CrmQueryable whose expression starts
 * as a constant of itself. Operators chained onto it build an expression tree on that provider,
 * and enumeration hands the whole tree to the provider's Execute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.InfoAreaServices;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;

namespace update.Crm.Linq
{
    public static class CrmQueryable
    {
        /// <summary>
        /// Uses the current session's services. The string-based overloads set a QueryBuilder for
        /// the given info area id, which the generic overloads below do not do.
        /// </summary>
        public static IQueryable<IBusinessObject> InfoArea(string infoAreaId)
        {
            return new CrmQueryable<IBusinessObject>(new QueryProvider(Session.Current)
            {
                Builder = new QueryBuilder(infoAreaId)
            });
        }

        public static IQueryable<IBusinessObject> InfoArea(IServiceLocator services, string infoAreaId)
        {
            return new CrmQueryable<IBusinessObject>(new QueryProvider(services)
            {
                Builder = new QueryBuilder(infoAreaId)
            });
        }

        /// <summary>
        /// Takes both the services and the info area id from the service, so a null service fails
        /// here with a NullReferenceException.
        /// </summary>
        public static IQueryable<IBusinessObject> InfoArea(IInfoAreaService infoAreaService)
        {
            return new CrmQueryable<IBusinessObject>(new QueryProvider(infoAreaService.Services)
            {
                Builder = new QueryBuilder(infoAreaService.InfoAreaId)
            });
        }

        public static IQueryable<T> InfoArea<T>(IServiceLocator services)
            where T : IBusinessObject
        {
            return new CrmQueryable<T>(new QueryProvider(services));
        }

        public static IQueryable<T> InfoArea<T>()
            where T : IBusinessObject
        {
            return new CrmQueryable<T>(new QueryProvider(Session.Current));
        }
    }

    // ReSharper disable CSharpWarnings::CS1591

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Reviewed. Suppression is OK here.")]
    internal class CrmQueryable<T> : IOrderedQueryable<T>
    {
        // ReSharper restore CSharpWarnings::CS1591

        private readonly QueryProvider _provider;
        private readonly Expression _expression;

        public CrmQueryable(QueryProvider provider, Expression expression = null)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            _provider = provider;
            // Without an expression, the queryable is a query root, shown as a constant node that
            // holds this instance. This is the conventional leaf that LINQ operators build their
            // call expressions on.
            _expression = expression ?? Expression.Constant(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The query runs only here, and again each time enumeration starts: the full
            // expression goes to the provider, and its result is enumerated.
            return _provider.Execute<IEnumerable<T>>(Expression).GetEnumerator();
        }

        public Expression Expression
        {
            get { return _expression; }
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public IQueryProvider Provider
        {
            get { return _provider; }
        }
    }
}
