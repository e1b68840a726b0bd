using System;
using System.Collections.Generic;
using System.Globalization;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
	/// <summary>
	/// Represents a field within a query statement defining the table's or a link's alias and a field identifier.
	/// </summary>
	public class QueryField : IQueryField, ICloneable, IPreparableField
	{
		IDictionary<string, string> _attributes;
		int _fieldId;
		string _alias;

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryField"/> class without sorting.
		/// </summary>
		/// <param name="alias">The alias.</param>
		/// <param name="fieldId">The field identifier.</param>
		public QueryField([NotNull] string alias, int fieldId)
		{
			Alias = alias;
			// Both setters check IsPrepared, so construction must happen before the field is
			// marked prepared.
			FieldId = fieldId;
		}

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
		/// Gets or sets the field identifier for the current field defining a column within the query.
		/// </summary>
		/// <value>The field identifier that is expected as a value in the result.</value>
		/// <exception cref="InvalidOperationException">FieldId is read only once the query statement has been prepared.</exception>
		public int FieldId
		{
			get { return _fieldId; }
			set
			{
				if (IsPrepared)
				{
					// FieldId is fixed after preparing, since the prepared statement already
					// depends on it.
					throw new InvalidOperationException("Property FieldId is read only once the query statement has been prepared.");
				}
				_fieldId = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the query statement containing this field has been prepared.
		/// </summary>
		/// <value><c>true</c> when the query statement has been prepared; otherwise <c>false</c>.</value>
		/// <remarks>
		/// Once a query has been prepared the statement becomes immutable.
		/// </remarks>
		public bool IsPrepared { get; set; }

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
			// The dictionary is created lazily; HasAttributes checks without creating it.
			get { return _attributes ?? (_attributes = new Dictionary<string, string>()); }
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// Only the field id is printed, for example "7"; the alias is not included.
			return FieldId.ToString(CultureInfo.InvariantCulture);
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public virtual object Clone()
		{
			// Subclasses override Clone to create their own type and call BuildClone so shared
			// state is copied in one place.
			QueryField clone = new QueryField(Alias, FieldId);
			BuildClone(clone);
			return clone;
		}

		/// <summary>
		/// Copies the content of this instance to the <paramref name="clone"/>.
		/// </summary>
		/// <param name="clone">The clone.</param>
		protected virtual void BuildClone(QueryField clone)
		{
			if (_attributes != null)
			{
				foreach (var pair in _attributes)
				{
					clone.Attributes.Add(pair.Key, pair.Value);
				}
			}
			// IsPrepared is copied last, since setting it first would make further setter calls on
			// the clone throw.
			clone.IsPrepared = IsPrepared;
		}

		#endregion
	}
}
