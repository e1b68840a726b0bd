using update.Configuration.Entities;

namespace update.Configuration.Dao
{
	internal static class EntityCollectionFilterExtensions
	{
		/// <summary>
		/// Removes the entities that the enterprise and the configuration-from-database
		/// differentiators leave out, as the DAOs' own differentiators do.
		/// </summary>
		public static IEntityCollection<T> Filter<T>(this IEntityCollection<T> collection) where T : EntityBase, new()
		{
			collection = DaoTools.CreateEnterpriseDifferentiator().Filter(collection);
			return DaoTools.CreateConfigurationFromDatabaseDifferentiator().Filter(collection);
		}
	}
}
