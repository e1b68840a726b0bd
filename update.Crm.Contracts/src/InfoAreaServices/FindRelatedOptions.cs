using System;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;

namespace update.Crm.Contracts.InfoAreaServices
{
	/// <summary>
	/// Represents options for QueryInfoArea.FindRelated.
	/// </summary>
	public class FindRelatedOptions
	{
		/// <summary>
		/// Gets or sets the identifier of the target info area.
		/// </summary>
		public String InfoAreaId { get; set; }
		/// <summary>
		/// Gets or sets the output fields, to be returned by the query.
		/// </summary>
		/// <remarks>
		/// If no output fields are specified, the query service determines the default output fields.
		/// This may include the default value from the screen design
		/// or the first output field in the output fields collection.
		/// See also <seealso cref="IQueryService"/>.<see cref="GetDefaultOutputFields"/>.
		/// </remarks>
		public IOutputFieldsCollection OutputFields { get; set; }
		/// <summary>
		/// Gets or sets the catalog encoding definition for cached subqueries.
		/// </summary>
		public CatalogValueEncoding CatalogValueEncoding { get; set; }
		/// <summary>
		/// Gets or sets the maximum number of rows in the result.
		/// </summary>
		public int MaxRows { get; set; }
		/// <summary>
		/// Gets or sets the number of rows to skip when retrieving rows from the result set.
		/// </summary>
		public int SkipRows { get; set; }
	}
}
