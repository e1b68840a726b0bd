/*
 * Reads Filter entities through QueryDaoBase for a config hierarchy, either restricted to rows
 * that have a table id or to one specific table id. Both methods pass the instance's LazyLoad flag
 * to ReadAll and its negation to BuildQueries. The class is exported for the find, read-by-id and
 * lazy-load contracts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using update.Configuration.Contracts;
using update.Configuration.Dao.Contracts;
using update.Configuration.Entities;
using update.Lib.Contracts;
using Filter = update.Configuration.Entities.Filter;

namespace update.Configuration.Dao
{
	[Export(typeof(IFindDao<Filter>), Scope = "$transient")]
	[Export(typeof(IReadByIdDao<Filter>), Scope = "$transient")]
	[Export(typeof(ILazyLoadDao<Filter>), Scope = "$transient")]
	internal class FilterDao : QueryDaoBase<Filter>
	{
		protected override string DefaultCondition
		{
			get { return " tableid IS NOT NULL "; }
		}

		public IEnumerable<Filter> Find(IConfigAndVerticalIdHierarchy hierarchy)
		{
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			ReadAll<Filter>(entityWriter, hierarchy, LazyLoad, DefaultCondition);
			return QueryDaoBase.BuildQueries<Filter>(entityWriter, !LazyLoad);
		}

		public IEnumerable<Filter> FindByTableId(IConfigAndVerticalIdHierarchy hierarchy, int tableId)
		{
			// The integer is formatted with the invariant culture straight into the SQL text, so
			// 42 becomes " tableid = 42 ". This condition is passed in place of DefaultCondition,
			// not added to it.
			var additionalCondition = String.Format(CultureInfo.InvariantCulture, " tableid = {0} ", tableId);
			var entityWriter = EntityWriterProvider.Default.CreateEntityWriter();
			ReadAll<Filter>(entityWriter, hierarchy, LazyLoad, additionalCondition);
			return QueryDaoBase.BuildQueries<Filter>(entityWriter, !LazyLoad);
		}
	}
}
