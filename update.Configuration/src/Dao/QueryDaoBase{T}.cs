using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao.Contracts;
using update.Configuration.Data;
using update.Configuration.Differentiator;
using update.Configuration.Entities;
using update.Configuration.Lib;
using update.Configuration.Security;
using update.Lib.Contracts;
using System.Diagnostics.CodeAnalysis;

namespace update.Configuration.Dao
{
	/// <summary>
	/// Public DAO for queries.
	/// Internal behaviour is specified in base class <see cref="QueryDaoBase"/>
	/// </summary>
	/// <typeparam name="T">The entity type.</typeparam>
	[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed. Suppression is OK here.")]
	internal abstract class QueryDaoBase<T> : QueryDaoBase, IReadByIdDao<T>, ILazyLoadDao<T>
		where T : Query, new()
	{
		/// <summary>
		/// Gets or sets a differentiator-like object that provides Enterprise config data.
		/// </summary>
		public IDifferentiatorProvider EnterpriseDifferentiator { get; set; }

		/// <summary>
		/// Gets or sets a differentiator-like object that provides local config data.
		/// </summary>
		public IDifferentiatorProvider ConfigurationFromDatabaseDifferentiator { get; set; }

		/// <summary>
		/// Finds all queries by config id in the given database.
		/// </summary>
		/// <param name="configAndVertical">All queries by this config should be found.</param>
		/// <returns>
		/// An enumerable collection of queries found for the given <paramref name="configAndVertical">configuration</paramref>.
		/// </returns>
		public IEnumerable<T> Find(IConfigAndVerticalId configAndVertical)
		{
			IEntityWriter writer = EntityWriterProvider.Default.CreateEntityWriter();
			ReadAll<T>(writer, configAndVertical, LazyLoad, null);

			// The eager flag is the inverse of LazyLoad, so children are built only when the read
			// was not lazy.
			return BuildQueries<T>(writer, !LazyLoad);
		}

		/// <summary>
		/// Reads an entity by its ID in the given configuration. If the entity is not found in the specified configuration, the
		/// enterprise configuration will be searched for a matching entity.
		/// </summary>
		/// <param name="configAndVertical">A config+vertical that identifies the height of the hierarchy to start the search.</param>
		/// <param name="id">The ID of the entity to read.</param>
		/// <returns>
		/// An instance of an entity identified by the <paramref name="id" />. If no entity is found, <c>null</c> is returned.
		/// </returns>
		public T ReadById(IConfigAndVerticalId configAndVertical, int id)
		{
			// The config and vertical are not used; lookup goes by id only.
			return ReadById(id);
		}

		/// <summary>
		/// Reads an entity by its ID in the given configuration. If the entity is not found in the specified configuration, the
		/// enterprise configuration will be searched for a matching entity.
		/// </summary>
		/// <param name="id">The ID of the entity to read.</param>
		/// <returns>
		/// An instance of an entity identified by the <paramref name="id" />. If no entity is found, <c>null</c> is returned.
		/// </returns>
		public T ReadById(int id)
		{
			return ReadById<T>(id);
		}

		/// <summary>
		/// Loads an entity and its children.
		/// </summary>
		/// <param name="entity">The entity to load.</param>
		public void LoadEntity(T entity)
		{
			// Passing null as the config reads by id alone; the result is assumed non-null, so an
			// id with no stored entity throws here.
			T entityWithChildren = ReadById(null, entity.Id);
			// Only the info areas are copied onto the caller's instance; other properties keep the
			// values it already had.
			entity.InfoAreas = entityWithChildren.InfoAreas;
		}

		public T ReadByName(IConfigAndVerticalIdHierarchy hierarchy, string name)
		{
			return ReadByName<T>(hierarchy, name);
		}

		/// <summary>
		/// Deletes an entity with the given configuration and id.
		/// </summary>
		/// <param name="id">The id of the entity to delete.</param>
		public void Delete(int id)
		{
			// A fresh instance carrying only the id is enough for the base delete, which receives
			// null as its second argument.
			T entity = new T();
			entity.Id = id;
			Delete<T>(entity, null);
		}
	}
}
