using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;



using update.Crm.Contracts.Data;

using update.Lib.Contracts;

namespace update.Crm.WebServices.Queries
{
	#region QuerySortField

	[DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
	[GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	[ExcludeFromCodeCoverage]
	public partial class QuerySortField: IEquatable<QuerySortField>, ICloneable
	{
		#region Common

		/// <summary>
		/// Initializes a new empty instance of the <see cref="QuerySortField"/> class
		/// </summary>
		public QuerySortField()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuerySortField"/> class with specific values in all fields
		/// </summary>
		public QuerySortField(Int32 fieldId, String fieldName, String alias, SortOrder sortOrder)
		{
			this._fieldId = fieldId;
			this._fieldName = fieldName;
			this._alias = alias;
			this._sortOrder = sortOrder;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuerySortField"/> class that clones values from a specific instance
		/// </summary>
		/// <param name="toClone">The instance to clone</param>
		public QuerySortField(QuerySortField toClone)
		{
			this._fieldId = ObjectTools.Clone(toClone._fieldId);
			this._fieldName = ObjectTools.Clone(toClone._fieldName);
			this._alias = ObjectTools.Clone(toClone._alias);
			this._sortOrder = ObjectTools.Clone<SortOrder>(toClone._sortOrder);
		}
		#endregion // Common

		/// <summary>
		/// Gets/sets the field value for <see cref="FieldId"/>
		/// </summary>
		[DataMember]
		public Int32 FieldId
		{
			get
			{
				return _fieldId;
			}
			set
			{
				_fieldId = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="FieldName"/>
		/// </summary>
		[DataMember]
		public String FieldName
		{
			get
			{
				return _fieldName;
			}
			set
			{
				_fieldName = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="Alias"/>
		/// </summary>
		[DataMember]
		public String Alias
		{
			get
			{
				return _alias;
			}
			set
			{
				_alias = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="SortOrder"/>
		/// </summary>
		[DataMember]
		public SortOrder SortOrder
		{
			get
			{
				return _sortOrder;
			}
			set
			{
				_sortOrder = value;
			}
		}

		#region IEquatable<QuerySortField> Members

		/// <summary>
		/// Compares two instances of <see cref="QuerySortField"/> for equal content
		/// </summary>
		/// <remarks>
		/// Overriden to call IsEqual, for future scope we implement IEquatable
		/// </remarks>
		public bool Equals(QuerySortField other)
		{
			return Equals((object)other);
		}

		/// <summary>
		/// Compares two instances of <see cref="QuerySortField"/> for equal content
		/// </summary>
		protected bool IsEquals(QuerySortField other)
		{
			return
				ObjectTools.Equals<Int32>(_fieldId, other._fieldId) &&
				ObjectTools.Equals<String>(_fieldName, other._fieldName) &&
				ObjectTools.Equals<String>(_alias, other._alias) &&
				ObjectTools.Equals<SortOrder>(_sortOrder, other._sortOrder);
		}
		#endregion

		/// <summary>
		/// Compares two instances of <see cref="QuerySortField"/> for equal content
		/// </summary>
		/// <remarks>
		/// Override for <see cref="Object.Equals" />
		/// </remarks>
		public override bool Equals(object obj)
		{
			var other = obj as QuerySortField;
			return other != null ? IsEquals(other) : false;
		}

		/// <summary>
		/// Produces a hash code based on all values in the instance
		/// </summary>
		/// <remarks>
		/// Override for <see cref="Object.GetHashCode" />
		/// </remarks>
		public override int GetHashCode()
		{
			return
				ObjectTools.GetHashCode<Int32>(_fieldId) +
				ObjectTools.GetHashCode<String>(_fieldName) +
				ObjectTools.GetHashCode<String>(_alias) +
				ObjectTools.GetHashCode<SortOrder>(_sortOrder);
		}

		/// <summary>
		/// Copies all values from the specified instance to the current instance
		/// </summary>
		public void Apply(QuerySortField other)
		{
			_fieldId = other._fieldId;
			_fieldName = other._fieldName;
			_alias = other._alias;
			_sortOrder = other._sortOrder;
		}

		/// <summary>
		/// Copies all non-null values from the specified instance to the current instance
		/// </summary>
		public void ApplyNonNulls(QuerySortField other)
		{
			_fieldId = other._fieldId;
			if (!object.Equals(other._fieldName, null)) _fieldName = other._fieldName;
			if (!object.Equals(other._alias, null)) _alias = other._alias;
			if (!object.Equals(other._sortOrder, null)) _sortOrder = other._sortOrder;
		}

		/// <summary>
		/// Creates a new instance that is clone of the current instance
		/// </summary>
		/// <remarks>
		/// Uses the protected <see cref="MakeClone" />
		/// </remarks>
		public QuerySortField Clone()
		{
			return (QuerySortField)this.MakeClone();
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new instance that is clone of the current instance
		/// </summary>
		/// <remarks>
		/// Uses the protected <see cref="MakeClone" />
		/// </remarks>
		object ICloneable.Clone()
		{
			return MakeClone();
		}

		/// <summary>
		/// Creates a new instance that is clone of the current instance
		/// </summary>
		protected virtual object MakeClone()
		{
			return new QuerySortField(this);
		}
		#endregion

		#region Fields
		private Int32 _fieldId;

		private String _fieldName;

		private String _alias;

		private SortOrder _sortOrder;
		#endregion
	}
	#endregion
} // namespace update.Crm.WebServices.Queries
