using System.Collections.Generic;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;

namespace update.Configuration.Contracts.Maintenance
{
	/// <summary>
	/// Produces the table and view schema that can be reached through this client's info areas and
	/// fields.
	/// </summary>
	public interface IDatabaseSchemaProvider
	{
		/// <summary>Builds the schema of the database tables and views for which info areas and fields are available in this client configuration.</summary>
		/// <returns>A non-null list of <see cref="InfoAreaSchema"/> instances.</returns>
		[NotNull]
		IList<InfoAreaSchema> BuildSchema();

		/// <summary>Builds the schema of the database tables and views for which info areas and fields are available in this client configuration.</summary>
		/// <param name="services">A <see cref="IServiceLocator"/> that exposes the services to use to resolve the references in nav elements and fields to physical ones.</param>
		/// <returns>A non-null list of <see cref="InfoAreaSchema"/> instances.</returns>
		[NotNull]
		IList<InfoAreaSchema> BuildSchema([NotNull] IServiceLocator services);
	}
}
