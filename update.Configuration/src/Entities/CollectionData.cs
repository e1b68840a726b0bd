/*
 * Binds a table name to the entity type that the database schema resolves for it, and to an entity
 * collection created for that type.
 */
using System;
using update.Configuration.Schema;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Entities
{
	class CollectionData
	{
		internal CollectionData(string tableName)
		{
			TableName = tableName;
			Type = DatabaseSchema.Instance.TryGetTypeByTableName(tableName);
			Entities = EntityCollection.Create(Type);
		}

		#region Properties

		[NotNull]
		public IEntityCollection Entities { get; private set; }

		public string TableName { get; private set; }

		[NotNull]
		public Type Type { get; private set; }

		/// <summary>
		/// The cast throws InvalidCastException unless Entities implements
		/// IEntityCollection&lt;T&gt;, so T must match the type resolved from the table name.
		/// </summary>
		[NotNull]
		public IEntityCollection<T> GetEntities<T>()
			where T : EntityBase, new()
		{
			return (IEntityCollection<T>)Entities;
		}

		#endregion
	}
}
