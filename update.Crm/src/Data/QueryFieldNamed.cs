using System;
using System.Collections.Generic;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
	/// <summary>
	/// Represents a field within a query statement defining the table's or link alias and a field name.
	/// </summary>
	sealed class QueryFieldNamed : IQueryField, ICloneable, INamedField, IPreparableField
	{
		IDictionary<string, string> _attributes;
		int _fieldId;
		string _fieldName;
		string _alias;

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryFieldNamed"/> class.
		/// </summary>
		/// <param name="alias">The alias.</param>
		/// <param name="fieldName">The field name.</param>
		public QueryFieldNamed([NotNull] string alias, [NotNull] string fieldName)
		{
			Alias = alias;
			// FieldId is left unset here and is filled only when the statement is prepared.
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
					throw new InvalidOperationException("Property FieldName is read only once the query statement has been prepared.");
				}
				_fieldName = value;
			}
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
					throw new InvalidOperationException("Property FieldId must not be accessed before the query statement has been prepared.");
				}
				// The id is only meaningful once preparing has resolved FieldName.
				return _fieldId;
			}
			// No prepared check, because preparing must be able to store the resolved id.
			set { _fieldId = value; }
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
			// Created on first access; HasAttributes avoids that allocation.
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
			return FieldName;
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
			// The backing field is copied instead of the getter, which would throw for an
			// unprepared field.
			var clone = new QueryFieldNamed(Alias, FieldName)
				{
					FieldId = _fieldId
				};
			if (_attributes != null)
			{
				foreach (var pair in _attributes)
				{
					clone.Attributes.Add(pair.Key, pair.Value);
				}
			}
			// Set last so the initializer and attribute copy run while the clone is still mutable.
			clone.IsPrepared = IsPrepared;
			return clone;
		}

		#endregion
	}
}
