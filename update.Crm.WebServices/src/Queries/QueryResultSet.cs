/*
 * Models a query result as a graph of serializable contracts. QueryResultSet holds arrays of
 * ResultSetColumn, ResultSetRow and ResultSetBusinessObject. A row is an array of RecordUid. A
 * column carries an alias, an info area id, an index and an array of field ids. A business object
 * pairs one RecordUid with an array of FieldAndValue. All four types follow one pattern: IsEquals
 * and GetHashCode feed each field to ObjectTools, passing per-element delegates for arrays.
 * Cloning runs from the virtual MakeClone into a copy constructor that passes each field to
 * ObjectTools.Clone. Apply and ApplyNonNulls overwrite fields by reference from another instance.
 */
namespace update.Crm.WebServices.Queries
{
	/// <summary>
	/// One result row, held as an array of RecordUid values.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class ResultSetRow : global::System.IEquatable<ResultSetRow>, global::System.ICloneable
	{
		/// <summary>
		/// May be null. ApplyNonNulls keeps the current array when other holds null.
		/// </summary>
		private update.Crm.Contracts.RecordUid[] _items;

		#region Constructors

		public ResultSetRow()
		{
			
		}
		/// <summary>
		/// Stores the caller's array reference unchanged, so later writes to it show through Items.
		/// </summary>
		public ResultSetRow(update.Crm.Contracts.RecordUid[] items)
		{
			this._items = items;
		}
		/// <summary>
		/// Passes the array and a per-element RecordUid clone delegate to ObjectTools.Clone.
		/// toClone must be non-null.
		/// </summary>
		public ResultSetRow(ResultSetRow toClone)
		{
			this._items = (update.Lib.Contracts.ObjectTools.Clone<update.Crm.Contracts.RecordUid>(toClone._items, new update.Lib.Contracts.CloneMethod<update.Crm.Contracts.RecordUid>(update.Lib.Contracts.ObjectTools.Clone<update.Crm.Contracts.RecordUid>)));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public update.Crm.Contracts.RecordUid[] Items
		{
			get { return _items; }
			set { _items = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false.
		/// </summary>
		public bool Equals(ResultSetRow other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// other must be non-null. The RecordUid predicate lets ObjectTools compare the arrays
		/// element by element.
		/// </summary>
		protected bool IsEquals(ResultSetRow other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._items, other._items, new update.Lib.Contracts.EqualsPredicate<update.Crm.Contracts.RecordUid>(update.Lib.Contracts.ObjectTools.Equals<update.Crm.Contracts.RecordUid>)));
		}
		
		public override bool Equals(object obj)
		{
			ResultSetRow comparedObject = obj as ResultSetRow;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// The single array field is hashed through a per-element HashCoder, so no combining step
		/// is needed.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode<update.Crm.Contracts.RecordUid>(_items, new update.Lib.Contracts.HashCoder<update.Crm.Contracts.RecordUid>(update.Lib.Contracts.ObjectTools.GetHashCode<update.Crm.Contracts.RecordUid>));
		}
		
		#endregion
		
		#region private setters
		
		/// <summary>
		/// Shares other's array reference instead of copying it.
		/// </summary>
		public void Apply(ResultSetRow other)
		{
			this._items = other._items;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(ResultSetRow other)
		{
			// A null array in other is skipped, while an empty array still replaces the current
			// one.
			if (!global::System.Object.Equals(other._items, null)) 
			{
				this._items = other._items;
			}

		}
		#endregion
		
		#region ICloneable 

		/// <summary>
		/// Virtual so that a derived type can return its own copy. The typed Clone casts the result
		/// back.
		/// </summary>
		protected virtual object MakeClone ()
		{
			return new ResultSetRow(this);
		}

		public ResultSetRow Clone()
		{
			return (ResultSetRow)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }

	/// <summary>
	/// One result column, described by an alias, an info area id, a column index and an array of
	/// field ids.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class ResultSetColumn : global::System.IEquatable<ResultSetColumn>, global::System.ICloneable
	{
		private global::System.String _alias;
		private global::System.String _infoAreaId;
		/// <summary>
		/// A value type, so it is never skipped by ApplyNonNulls. A zero in other overwrites this
		/// value.
		/// </summary>
		private global::System.Int32 _columnIndex;
		/// <summary>
		/// Compared and hashed element by element through Int32 delegates passed to ObjectTools.
		/// </summary>
		private global::System.Int32[] _fieldIds;

		#region Constructors

		public ResultSetColumn()
		{
			
		}
		/// <summary>
		/// Stores all four values as given. The fieldIds array is shared with the caller.
		/// </summary>
		public ResultSetColumn(global::System.String alias, global::System.String infoAreaId, global::System.Int32 columnIndex, global::System.Int32[] fieldIds)
		{
			this._alias = alias;
			this._infoAreaId = infoAreaId;
			this._columnIndex = columnIndex;
			this._fieldIds = fieldIds;
		}
		/// <summary>
		/// Scalars go through ObjectTools.Clone one by one. The field id array goes through the
		/// array overload, whose CloneMethod&lt;Int32&gt; delegate binds the non-generic Clone
		/// overload that matches an Int32 signature.
		/// </summary>
		public ResultSetColumn(ResultSetColumn toClone)
		{
			this._alias = (update.Lib.Contracts.ObjectTools.Clone(toClone._alias));
			this._infoAreaId = (update.Lib.Contracts.ObjectTools.Clone(toClone._infoAreaId));
			this._columnIndex = (update.Lib.Contracts.ObjectTools.Clone(toClone._columnIndex));
			this._fieldIds = (update.Lib.Contracts.ObjectTools.Clone<global::System.Int32>(toClone._fieldIds, new update.Lib.Contracts.CloneMethod<global::System.Int32>(update.Lib.Contracts.ObjectTools.Clone)));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.String Alias
		{
			get { return _alias; }
			set { _alias = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.String InfoAreaId
		{
			get { return _infoAreaId; }
			set { _infoAreaId = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Int32 ColumnIndex
		{
			get { return _columnIndex; }
			set { _columnIndex = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Int32[] FieldIds
		{
			get { return _fieldIds; }
			set { _fieldIds = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false.
		/// </summary>
		public bool Equals(ResultSetColumn other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// other must be non-null. Alias, InfoAreaId and ColumnIndex are checked first, so the
		/// array comparison only runs once all three match.
		/// </summary>
		protected bool IsEquals(ResultSetColumn other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._alias, other._alias) && update.Lib.Contracts.ObjectTools.Equals(this._infoAreaId, other._infoAreaId) && update.Lib.Contracts.ObjectTools.Equals(this._columnIndex, other._columnIndex) && update.Lib.Contracts.ObjectTools.Equals(this._fieldIds, other._fieldIds, new update.Lib.Contracts.EqualsPredicate<global::System.Int32>(update.Lib.Contracts.ObjectTools.Equals<global::System.Int32>)));
		}
		
		public override bool Equals(object obj)
		{
			ResultSetColumn comparedObject = obj as ResultSetColumn;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// Combines the four hashes with XOR. Each term comes from a field that IsEquals also
		/// compares.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode(_alias) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode(_infoAreaId) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode(_columnIndex) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode<global::System.Int32>(_fieldIds, new update.Lib.Contracts.HashCoder<global::System.Int32>(update.Lib.Contracts.ObjectTools.GetHashCode<global::System.Int32>));
		}
		
		#endregion
		
		#region private setters
		
		/// <summary>
		/// Copies all four fields, sharing the fieldIds array by reference.
		/// </summary>
		public void Apply(ResultSetColumn other)
		{
			this._alias = other._alias;
			this._infoAreaId = other._infoAreaId;
			this._columnIndex = other._columnIndex;
			this._fieldIds = other._fieldIds;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(ResultSetColumn other)
		{
			if (!global::System.Object.Equals(other._alias, null)) 
			{
				this._alias = other._alias;
			}

			if (!global::System.Object.Equals(other._infoAreaId, null)) 
			{
				this._infoAreaId = other._infoAreaId;
			}

			this._columnIndex = other._columnIndex;
			if (!global::System.Object.Equals(other._fieldIds, null)) 
			{
				this._fieldIds = other._fieldIds;
			}

		}
		#endregion
		
		#region ICloneable 

		/// <summary>
		/// Virtual so that a derived type can return its own copy. Both Clone entry points end
		/// here.
		/// </summary>
		protected virtual object MakeClone ()
		{
			return new ResultSetColumn(this);
		}

		public ResultSetColumn Clone()
		{
			return (ResultSetColumn)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }

	/// <summary>
	/// One business object in the result, pairing a RecordUid with an array of FieldAndValue
	/// entries.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class ResultSetBusinessObject : global::System.IEquatable<ResultSetBusinessObject>, global::System.ICloneable
	{
		/// <summary>
		/// Cloned, compared and hashed as a single object through ObjectTools, not through the
		/// array overloads.
		/// </summary>
		private update.Crm.Contracts.RecordUid _uid;
		private FieldAndValue[] _values;

		#region Constructors

		public ResultSetBusinessObject()
		{
			
		}
		/// <summary>
		/// Stores both references as given, so the values array is shared with the caller.
		/// </summary>
		public ResultSetBusinessObject(update.Crm.Contracts.RecordUid uid, FieldAndValue[] values)
		{
			this._uid = uid;
			this._values = values;
		}
		/// <summary>
		/// The uid goes through the single-object ObjectTools.Clone. The values array goes through
		/// the array overload with a per-element FieldAndValue delegate.
		/// </summary>
		public ResultSetBusinessObject(ResultSetBusinessObject toClone)
		{
			this._uid = (update.Lib.Contracts.ObjectTools.Clone<update.Crm.Contracts.RecordUid>(toClone._uid));
			this._values = (update.Lib.Contracts.ObjectTools.Clone<FieldAndValue>(toClone._values, new update.Lib.Contracts.CloneMethod<FieldAndValue>(update.Lib.Contracts.ObjectTools.Clone<FieldAndValue>)));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public update.Crm.Contracts.RecordUid Uid
		{
			get { return _uid; }
			set { _uid = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public FieldAndValue[] Values
		{
			get { return _values; }
			set { _values = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false.
		/// </summary>
		public bool Equals(ResultSetBusinessObject other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// other must be non-null. The uid is compared first, and the values array is only compared
		/// when the uids match.
		/// </summary>
		protected bool IsEquals(ResultSetBusinessObject other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._uid, other._uid) && update.Lib.Contracts.ObjectTools.Equals(this._values, other._values, new update.Lib.Contracts.EqualsPredicate<FieldAndValue>(update.Lib.Contracts.ObjectTools.Equals<FieldAndValue>)));
		}
		
		public override bool Equals(object obj)
		{
			ResultSetBusinessObject comparedObject = obj as ResultSetBusinessObject;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// XOR of the uid hash and the element-wise hash of the values array.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode(_uid) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode<FieldAndValue>(_values, new update.Lib.Contracts.HashCoder<FieldAndValue>(update.Lib.Contracts.ObjectTools.GetHashCode<FieldAndValue>));
		}
		
		#endregion
		
		#region private setters
		
		/// <summary>
		/// Copies both references, leaving this instance sharing other's uid and array.
		/// </summary>
		public void Apply(ResultSetBusinessObject other)
		{
			this._uid = other._uid;
			this._values = other._values;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(ResultSetBusinessObject other)
		{
			if (!global::System.Object.Equals(other._uid, null)) 
			{
				this._uid = other._uid;
			}

			if (!global::System.Object.Equals(other._values, null)) 
			{
				this._values = other._values;
			}

		}
		#endregion
		
		#region ICloneable 

		/// <summary>
		/// Virtual so that a derived type can return its own copy. The typed Clone casts the result
		/// back.
		/// </summary>
		protected virtual object MakeClone ()
		{
			return new ResultSetBusinessObject(this);
		}

		public ResultSetBusinessObject Clone()
		{
			return (ResultSetBusinessObject)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }

	/// <summary>
	/// Top of the result graph, holding the column, row and business object arrays side by side.
	/// </summary>
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class QueryResultSet : global::System.IEquatable<QueryResultSet>, global::System.ICloneable
	{
		/// <summary>
		/// Any of the three arrays may be null. ApplyNonNulls then keeps the current one.
		/// </summary>
		private ResultSetColumn[] _columns;
		private ResultSetRow[] _rows;
		private ResultSetBusinessObject[] _businessObjects;

		#region Constructors

		public QueryResultSet()
		{
			
		}
		/// <summary>
		/// Stores the three array references unchanged, so they stay shared with the caller.
		/// </summary>
		public QueryResultSet(ResultSetColumn[] columns, ResultSetRow[] rows, ResultSetBusinessObject[] businessObjects)
		{
			this._columns = columns;
			this._rows = rows;
			this._businessObjects = businessObjects;
		}
		/// <summary>
		/// Each array is passed to ObjectTools.Clone with a per-element delegate for its own
		/// element type. toClone must be non-null.
		/// </summary>
		public QueryResultSet(QueryResultSet toClone)
		{
			this._columns = (update.Lib.Contracts.ObjectTools.Clone<ResultSetColumn>(toClone._columns, new update.Lib.Contracts.CloneMethod<ResultSetColumn>(update.Lib.Contracts.ObjectTools.Clone<ResultSetColumn>)));
			this._rows = (update.Lib.Contracts.ObjectTools.Clone<ResultSetRow>(toClone._rows, new update.Lib.Contracts.CloneMethod<ResultSetRow>(update.Lib.Contracts.ObjectTools.Clone<ResultSetRow>)));
			this._businessObjects = (update.Lib.Contracts.ObjectTools.Clone<ResultSetBusinessObject>(toClone._businessObjects, new update.Lib.Contracts.CloneMethod<ResultSetBusinessObject>(update.Lib.Contracts.ObjectTools.Clone<ResultSetBusinessObject>)));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public ResultSetColumn[] Columns
		{
			get { return _columns; }
			set { _columns = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public ResultSetRow[] Rows
		{
			get { return _rows; }
			set { _rows = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public ResultSetBusinessObject[] BusinessObjects
		{
			get { return _businessObjects; }
			set { _businessObjects = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false.
		/// </summary>
		public bool Equals(QueryResultSet other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// other must be non-null. Columns are compared before rows and rows before business
		/// objects. The &amp;&amp; chain stops at the first pair that differs.
		/// </summary>
		protected bool IsEquals(QueryResultSet other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._columns, other._columns, new update.Lib.Contracts.EqualsPredicate<ResultSetColumn>(update.Lib.Contracts.ObjectTools.Equals<ResultSetColumn>)) && update.Lib.Contracts.ObjectTools.Equals(this._rows, other._rows, new update.Lib.Contracts.EqualsPredicate<ResultSetRow>(update.Lib.Contracts.ObjectTools.Equals<ResultSetRow>)) && update.Lib.Contracts.ObjectTools.Equals(this._businessObjects, other._businessObjects, new update.Lib.Contracts.EqualsPredicate<ResultSetBusinessObject>(update.Lib.Contracts.ObjectTools.Equals<ResultSetBusinessObject>)));
		}
		
		public override bool Equals(object obj)
		{
			QueryResultSet comparedObject = obj as QueryResultSet;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// XOR of the three element-wise array hashes. Each term matches an array that IsEquals
		/// compares.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode<ResultSetColumn>(_columns, new update.Lib.Contracts.HashCoder<ResultSetColumn>(update.Lib.Contracts.ObjectTools.GetHashCode<ResultSetColumn>)) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode<ResultSetRow>(_rows, new update.Lib.Contracts.HashCoder<ResultSetRow>(update.Lib.Contracts.ObjectTools.GetHashCode<ResultSetRow>)) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode<ResultSetBusinessObject>(_businessObjects, new update.Lib.Contracts.HashCoder<ResultSetBusinessObject>(update.Lib.Contracts.ObjectTools.GetHashCode<ResultSetBusinessObject>));
		}
		
		#endregion
		
		#region private setters
		
		/// <summary>
		/// Replaces all three references, null included, so both instances then share the same
		/// arrays.
		/// </summary>
		public void Apply(QueryResultSet other)
		{
			this._columns = other._columns;
			this._rows = other._rows;
			this._businessObjects = other._businessObjects;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(QueryResultSet other)
		{
			if (!global::System.Object.Equals(other._columns, null)) 
			{
				this._columns = other._columns;
			}

			if (!global::System.Object.Equals(other._rows, null)) 
			{
				this._rows = other._rows;
			}

			if (!global::System.Object.Equals(other._businessObjects, null)) 
			{
				this._businessObjects = other._businessObjects;
			}

		}
		#endregion
		
		#region ICloneable 

		/// <summary>
		/// Virtual so that a derived type can return its own copy. Both Clone entry points end
		/// here.
		/// </summary>
		protected virtual object MakeClone ()
		{
			return new QueryResultSet(this);
		}

		public QueryResultSet Clone()
		{
			return (QueryResultSet)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }
}
