/*
 * Chooses the entity writer by the application's edition: the Enterprise writer for enterprise
 * builds, the standard writer otherwise. Default creates one shared provider on first access and
 * reuses it.
 */
using update.Configuration.Contracts;
using update.Lib.Contracts;
using update.Lib.ComponentModel;

namespace update.Configuration.Entities
{
	class EntityWriterProvider : IEntityWriterProvider
	{
		private static IEntityWriterProvider _defaultEntityWriterProvider;

		/// <summary>
		/// Each call returns a new writer instance.
		/// </summary>
		public IEntityWriter CreateEntityWriter()
		{
			if (Application.IsEnterpriseVersion)
			{
				return new update.Configuration.Enterprise.Entities.EntityWriter();
			}
			else
			{
				return new update.Configuration.Entities.EntityWriter();
			}
		}

		public static IEntityWriterProvider Default
		{
			get
			{
				return _defaultEntityWriterProvider ?? (_defaultEntityWriterProvider = new EntityWriterProvider());
			}
		}
	}
}
