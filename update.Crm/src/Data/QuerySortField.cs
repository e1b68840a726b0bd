using System;
using System.Globalization;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
	/// <summary>
	/// Represents a sorting field within a <see cref="IQuerySortStatement"/> defining a table name, a field name and a sort order.
	/// </summary>
	public sealed class QuerySortField : QueryField, IQuerySortField
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="QuerySortField"/> class.
		/// </summary>
		/// <param name="alias">The alias.</param>
		/// <param name="fieldId">The field id.</param>
		public QuerySortField([NotNull] string alias, int fieldId)
			: base(alias, fieldId)
		{}

		#region IQuerySortField Members

		/// <summary>
		/// Gets or sets <see cref="SortOrder"/> defining the direction of the sorting for a <see cref="IQuerySortField"/>.
		/// </summary>
		/// <value>The sort order.</value>
		public SortOrder SortOrder { get; set; }

		/// <summary>
		/// Gets or sets the flags of a sortable field.
		/// </summary>
		/// <value>The flags.</value>
		public Core.Contracts.SortFieldFlags Flags { get; set; }

		#endregion

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// The alias is omitted only for "Root": "Root" with field 7 ascending prints "7
			// Ascending", alias "A" prints "A.7 Ascending".
			if (Alias != "Root")
			{
				return SortOrder == SortOrder.None
						? string.Format(CultureInfo.InvariantCulture, "{0}.{1}",
						                Alias, FieldId)
						: string.Format(CultureInfo.InvariantCulture, "{0}.{1} {2}",
						                Alias, FieldId, SortOrder);
			}
			return SortOrder == SortOrder.None
					? FieldId.ToString(CultureInfo.InvariantCulture)
					: string.Format(CultureInfo.InvariantCulture, "{0} {1}", FieldId, SortOrder);
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			// A new QuerySortField is needed so the cast in BuildClone succeeds.
			var clone = new QuerySortField(Alias, FieldId);
			BuildClone(clone);
			return clone;
		}

		/// <summary>
		/// Copies the content of this instance to the <paramref name="clone"/>.
		/// </summary>
		/// <param name="clone">The clone.</param>
		protected override void BuildClone(QueryField clone)
		{
			// The base copy runs first, and SortOrder and Flags are copied after it; they have no
			// prepared check, so setting them on a prepared clone is allowed.
			base.BuildClone(clone);
			((QuerySortField) clone).SortOrder = SortOrder;
			((QuerySortField) clone).Flags = Flags;
		}

		#endregion
	}
}
