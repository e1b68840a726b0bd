/*
 * The IQueryable root on which the data service builds its queries for one resource set. Create
 * resolves the set name to an info area in the schema and gives an ODataQueryProvider an
 * ODataQueryBuilder for that info area. Enumeration passes the current expression to the
 * provider's Execute, which returns tagged business objects.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Services;
using System.Data.Services.Providers;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using update.Crm.BusinessObjects;
using update.Crm.Contracts.Schema;
using update.Crm.Linq;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Collections;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

#endregion

namespace update.Crm.WebServices.OData
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public class ODataQueryable : IOrderedQueryable<TaggedBusinessObject<BusinessObjectTag>>
	{
		private readonly Expression _expression;
		private readonly ODataQueryProvider _provider;

        public static IQueryable Create(ResourceSet resourceSet)
        {
            return Create(Session.Current, resourceSet);
        }

        public static IQueryable Create(IServiceLocator services, ResourceSet resourceSet)
        {
            var infoAreaName = resourceSet.Name;

            IInfoAreaSchema infoAreaSchema;

            // Resource set names come from the metadata provider, where they are the info area
            // names with '-' removed.
            if (!services.Get<IDatabaseSchema>().TryGetInfoArea(infoAreaName, out infoAreaSchema))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Failed to create query. Unknown info area '{0}'.", infoAreaName));
            }

            var provider = new ODataQueryProvider(services)
                               {
                                   Builder = new ODataQueryBuilder(infoAreaSchema.InfoAreaId)
                               };

            return new ODataQueryable(provider);
        }

        /// <summary>
        /// With no expression the root refers to itself as a constant, so operators composed on it
        /// have this instance at the base of their expression tree.
        /// </summary>
        public ODataQueryable(ODataQueryProvider provider, Expression expression = null)
        {
            _provider = provider;
            _expression = expression ?? Expression.Constant(this);
        }

        /// <summary>
        /// Each enumeration calls Execute again, so enumerating twice runs the query twice.
        /// </summary>
        public IEnumerator<TaggedBusinessObject<BusinessObjectTag>> GetEnumerator()
        {
            return ((IEnumerable<TaggedBusinessObject<BusinessObjectTag>>)_provider.Execute<TaggedBusinessObject<BusinessObjectTag>>(_expression)).GetEnumerator();
        }
        
        /// <summary>
        /// Uses the non-generic Execute and casts its result, which must be a sequence of tagged
        /// business objects or the cast throws.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<TaggedBusinessObject<BusinessObjectTag>>)_provider.Execute(_expression)).GetEnumerator();
        }

        public Type ElementType
        {
            get
            {
                return typeof(TaggedBusinessObject<BusinessObjectTag>);
            }
        }

        public Expression Expression
        {
            get
            {
                return _expression;
            }
        }

        public IQueryProvider Provider
        {
            get
            {
                return _provider;
            }
        }
    }
}
