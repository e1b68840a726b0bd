/*
 * Holds a query definition as a serializable contract: one QueryNode root plus arrays of
 * QueryOutputField and QuerySortField. The root is cloned, compared and hashed as a single object
 * through ObjectTools. The two arrays go through ObjectTools overloads that receive a per-element
 * delegate for their element type. Clone goes through the virtual MakeClone into the copy
 * constructor. Apply replaces all three references from another instance, while ApplyNonNulls
 * replaces only the non-null ones.
 */
namespace update.Crm.WebServices.Queries
{
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class QueryStatement : global::System.IEquatable<QueryStatement>, global::System.ICloneable
	{
		/// <summary>
		/// A single object rather than an array, so it uses the plain ObjectTools overloads.
		/// </summary>
		private QueryNode _root;
		private QueryOutputField[] _outputFields;
		private QuerySortField[] _sortFields;

		#region Constructors

		public QueryStatement()
		{
			
		}
		/// <summary>
		/// Stores the three references as given, so the root and both arrays stay shared with the
		/// caller.
		/// </summary>
		public QueryStatement(QueryNode root, QueryOutputField[] outputFields, QuerySortField[] sortFields)
		{
			this._root = root;
			this._outputFields = outputFields;
			this._sortFields = sortFields;
		}
		/// <summary>
		/// The root goes through the single-object Clone, and each array goes through the array
		/// overload with its element delegate. toClone must be non-null.
		/// </summary>
		public QueryStatement(QueryStatement toClone)
		{
			this._root = (update.Lib.Contracts.ObjectTools.Clone<QueryNode>(toClone._root));
			this._outputFields = (update.Lib.Contracts.ObjectTools.Clone<QueryOutputField>(toClone._outputFields, new update.Lib.Contracts.CloneMethod<QueryOutputField>(update.Lib.Contracts.ObjectTools.Clone<QueryOutputField>)));
			this._sortFields = (update.Lib.Contracts.ObjectTools.Clone<QuerySortField>(toClone._sortFields, new update.Lib.Contracts.CloneMethod<QuerySortField>(update.Lib.Contracts.ObjectTools.Clone<QuerySortField>)));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public QueryNode Root
		{
			get { return _root; }
			set { _root = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public QueryOutputField[] OutputFields
		{
			get { return _outputFields; }
			set { _outputFields = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public QuerySortField[] SortFields
		{
			get { return _sortFields; }
			set { _sortFields = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false.
		/// </summary>
		public bool Equals(QueryStatement other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// other must be non-null. The root is compared first, then output fields, then sort
		/// fields, and the chain stops at the first mismatch.
		/// </summary>
		protected bool IsEquals(QueryStatement other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._root, other._root) && update.Lib.Contracts.ObjectTools.Equals(this._outputFields, other._outputFields, new update.Lib.Contracts.EqualsPredicate<QueryOutputField>(update.Lib.Contracts.ObjectTools.Equals<QueryOutputField>)) && update.Lib.Contracts.ObjectTools.Equals(this._sortFields, other._sortFields, new update.Lib.Contracts.EqualsPredicate<QuerySortField>(update.Lib.Contracts.ObjectTools.Equals<QuerySortField>)));
		}
		
		public override bool Equals(object obj)
		{
			QueryStatement comparedObject = obj as QueryStatement;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// XOR of the root hash and the two element-wise array hashes. Each term matches a field
		/// that IsEquals compares.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode(_root) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode<QueryOutputField>(_outputFields, new update.Lib.Contracts.HashCoder<QueryOutputField>(update.Lib.Contracts.ObjectTools.GetHashCode<QueryOutputField>)) ^ 
				update.Lib.Contracts.ObjectTools.GetHashCode<QuerySortField>(_sortFields, new update.Lib.Contracts.HashCoder<QuerySortField>(update.Lib.Contracts.ObjectTools.GetHashCode<QuerySortField>));
		}
		
		#endregion
		
		#region private setters
		
		/// <summary>
		/// Replaces all three references, so both instances then share the same root and arrays.
		/// </summary>
		public void Apply(QueryStatement other)
		{
			this._root = other._root;
			this._outputFields = other._outputFields;
			this._sortFields = other._sortFields;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(QueryStatement other)
		{
			if (!global::System.Object.Equals(other._root, null)) 
			{
				this._root = other._root;
			}

			if (!global::System.Object.Equals(other._outputFields, null)) 
			{
				this._outputFields = other._outputFields;
			}

			if (!global::System.Object.Equals(other._sortFields, null)) 
			{
				this._sortFields = other._sortFields;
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
			return new QueryStatement(this);
		}

		public QueryStatement Clone()
		{
			return (QueryStatement)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }
}
