using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
	/// <summary>
	/// Represents a sorting field within a <see cref="IQuerySortStatement"/> defining a table name, a field name and a sort order.
	/// </summary>
	public sealed class QuerySortFieldNamed : IQuerySortField, ICloneable, INamedField, IPreparableField
	{
		IDictionary<string, string> _attributes;
		int _fieldId;
		string _fieldName;
		string _alias;

		/// <summary>
		/// Initializes a new instance of the <see cref="QuerySortFieldNamed"/> class.
		/// </summary>
		/// <param name="alias">The alias.</param>
		/// <param name="fieldName">The field name.</param>
		public QuerySortFieldNamed([NotNull] string alias, [NotNull] string fieldName)
		{
			Alias = alias;
			FieldName = fieldName;
		}

		/// <summary>
		/// Gets or sets the name of the field.
		/// </summary>
		/// <value>The name of the field.</value>
		[NotNull]
		public string FieldName
		{
			get { return _fieldName; }
			set
			{
				if (IsPrepared)
				{
					// Once prepared, the name has already been resolved to FieldId, so changing it
					// would leave the two out of step.
					throw new InvalidOperationException("Property FieldName is read only once the query statement has been prepared.");
				}
				_fieldName = value;
			}
		}

		/// <summary>
		/// Is true when the value of <see cref="P:FieldId"/> can be retrieved.
		/// </summary>
		/// <value><c>true</c> when the value of <see cref="P:FieldId"/> can be retrieved; otherwise <c>false</c>.</value>
		/// <remarks>
		/// The <see cref="IQueryCommand"/> resolved <see cref="FieldName"/> to a <see cref="FieldId"/> when preparing. That happens
		/// when the statement is assigned to a <see cref="QueryDataParameter"/> or when it is passed to a
		/// <see cref="IQueryCommand"/>-object.
		///		<para>
		///		Once a query has been prepared the statement becomes immutable.
		///		</para>
		/// </remarks>
		public bool IsPrepared { get; set; }

		/// <summary>
		/// Gets or sets the alias that references a declared <see cref="T:update.Crm.Contracts.Data.IQueryNode"/>.
		/// </summary>
		/// <value>The alias.</value>
		/// <exception cref="InvalidOperationException"><paramref name="value"/> is read only once the query statement has been prepared.</exception>
		[NotNull]
		public string Alias
		{
			get { return _alias; }
			set
			{
				if (IsPrepared)
				{
					throw new InvalidOperationException("Property Alias is read only once the query statement has been prepared.");
				}
				_alias = value;
			}
		}

		/// <summary>
		/// Gets the field identifier for the current field defining a column within the query.
		/// </summary>
		/// <value>The field identifier that is expected as a value in the result.</value>
		/// <exception cref="InvalidOperationException">FieldId must not be accessed before the query statement has been prepared.</exception>
		public int FieldId
		{
			get
			{
				if (!IsPrepared)
				{
					// FieldId is only valid after preparing resolved FieldName; before that the
					// stored number means nothing.
					throw new InvalidOperationException("Property FieldId must not be accessed before the query statement has been prepared.");
				}
				return _fieldId;
			}
			// The setter has no prepared check, because preparing itself assigns the resolved
			// identifier.
			set { _fieldId = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance has attributes.
		/// </summary>
		/// <value><see langword="true" /> if this instance has attributes; otherwise, <see langword="false" />.</value>
		public bool HasAttributes
		{
			get { return _attributes != null && _attributes.Count > 0; }
		}

		/// <summary>
		/// Gets the attributes provided by service clients.
		/// </summary>
		/// <value>The attributes.</value>
		public IDictionary<string, string> Attributes
		{
			// The dictionary is created lazily on first access; use HasAttributes to test without
			// allocating it.
			get { return _attributes ?? (_attributes = new Dictionary<string, string>()); }
		}

		/// <summary>
		/// Gets or sets <see cref="SortOrder"/> defining the direction of the sorting for a <see cref="IQuerySortField"/>.
		/// </summary>
		/// <value>The sort order.</value>
		public SortOrder SortOrder { get; set; }

		/// <summary>
		/// Gets or sets the flags of a sortable field.
		/// </summary>
		/// <value>The flags.</value>
		public SortFieldFlags Flags { get; set; }

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// With no sort order only the name is printed, for example "Name"; otherwise "Name
			// Descending" style output.
			return SortOrder == SortOrder.None
					? FieldName
					: string.Format(CultureInfo.CurrentCulture, "{0} {1}", FieldName, SortOrder);
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			// FieldId is set through the field, not the getter, so cloning an unprepared field
			// does not throw.
			var clone = new QuerySortFieldNamed(Alias, FieldName) { FieldId = _fieldId, SortOrder = SortOrder, Flags = Flags };
			if (_attributes != null)
			{
				foreach (var pair in _attributes)
				{
					clone.Attributes.Add(pair.Key, pair.Value);
				}
			}
			// IsPrepared is set last, because the clone's setters would throw once it is true.
			clone.IsPrepared = IsPrepared;
			return clone;
		}

		#endregion
	}
}
