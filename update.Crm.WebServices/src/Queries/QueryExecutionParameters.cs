/*
 * Bundles the settings for running a query into one serializable contract: two integer counts, one
 * BusinessObjectLink and six boolean flags. The parameterless constructor leaves every field at
 * its default except ReturnRecords, which starts true. The nine-argument constructor sets all nine
 * fields explicitly. Equality compares all nine fields and the hash adds their nine hashes. Clone
 * goes through the virtual MakeClone into the copy constructor. Apply copies every field from
 * another instance. ApplyNonNulls does the same, except that it skips a null link.
 */
namespace update.Crm.WebServices.Queries
{
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class QueryExecutionParameters : global::System.IEquatable<QueryExecutionParameters>, global::System.ICloneable
	{
		#region Constructors

		public QueryExecutionParameters()
		{
			
		}
		/// <summary>
		/// Sets all nine fields. ReturnRecords takes the argument here, so passing false overrides
		/// its true initializer.
		/// </summary>
		public QueryExecutionParameters(global::System.Boolean outputCatalogsAsText, global::System.Int32 maxRows, global::System.Int32 skipRows, update.Crm.WebServices.Links.BusinessObjectLink link, global::System.Boolean returnRecords, global::System.Boolean returnGrid, global::System.Boolean resolveParameter, global::System.Boolean returnTree, global::System.Boolean rawFormat)
		{
			this._outputCatalogsAsText = outputCatalogsAsText;
			this._maxRows = maxRows;
			this._skipRows = skipRows;
			this._link = link;
			this._returnRecords = returnRecords;
			this._returnGrid = returnGrid;
			this._resolveParameter = resolveParameter;
			this._returnTree = returnTree;
			this._rawFormat = rawFormat;
		}
		/// <summary>
		/// Passes each field through ObjectTools.Clone. The link uses the generic overload because
		/// it is the only reference-typed field.
		/// </summary>
		public QueryExecutionParameters(QueryExecutionParameters toClone)
		{
			this._outputCatalogsAsText = (update.Lib.Contracts.ObjectTools.Clone(toClone._outputCatalogsAsText));
			this._maxRows = (update.Lib.Contracts.ObjectTools.Clone(toClone._maxRows));
			this._skipRows = (update.Lib.Contracts.ObjectTools.Clone(toClone._skipRows));
			this._link = (update.Lib.Contracts.ObjectTools.Clone<update.Crm.WebServices.Links.BusinessObjectLink>(toClone._link));
			this._returnRecords = (update.Lib.Contracts.ObjectTools.Clone(toClone._returnRecords));
			this._returnGrid = (update.Lib.Contracts.ObjectTools.Clone(toClone._returnGrid));
			this._resolveParameter = (update.Lib.Contracts.ObjectTools.Clone(toClone._resolveParameter));
			this._returnTree = (update.Lib.Contracts.ObjectTools.Clone(toClone._returnTree));
			this._rawFormat = (update.Lib.Contracts.ObjectTools.Clone(toClone._rawFormat));
		}

		private global::System.Boolean _outputCatalogsAsText;
		private global::System.Int32 _maxRows;
		private global::System.Int32 _skipRows;
		/// <summary>
		/// The only field that can be null. It is therefore the one member that ApplyNonNulls may
		/// skip.
		/// </summary>
		private update.Crm.WebServices.Links.BusinessObjectLink _link;
		private global::System.Boolean _returnGrid;
		private global::System.Boolean _resolveParameter;
		private global::System.Boolean _returnTree;
		private global::System.Boolean _rawFormat;
		/// <summary>
		/// The only field with an initializer, so new QueryExecutionParameters() reports true here
		/// while the other flags are false and both counts are 0. DataContractSerializer does not
		/// run field initializers, so a deserialized message that omits ReturnRecords leaves this
		/// field false.
		/// </summary>
		private global::System.Boolean _returnRecords = true;
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Boolean OutputCatalogsAsText
		{
			get { return _outputCatalogsAsText; }
			set { _outputCatalogsAsText = value; }
		}

		/// <summary>
		/// No range check is made. Any int, including a negative one, is stored and compared as is.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Int32 MaxRows
		{
			get { return _maxRows; }
			set { _maxRows = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Int32 SkipRows
		{
			get { return _skipRows; }
			set { _skipRows = value; }
		}

		/// <summary>
		/// Equality and hashing of the link go through ObjectTools and so depend on how it treats
		/// BusinessObjectLink.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute]
		public update.Crm.WebServices.Links.BusinessObjectLink Link
		{
			get { return _link; }
			set { _link = value; }
		}

		/// <summary>
		/// Exposes the field that defaults to true. Every other flag defaults to false.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Boolean ReturnRecords
		{
			get { return _returnRecords; }
			set { _returnRecords = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Boolean ReturnGrid
		{
			get { return _returnGrid; }
			set { _returnGrid = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Boolean ResolveParameter
		{
			get { return _resolveParameter; }
			set { _resolveParameter = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Boolean ReturnTree
		{
			get { return _returnTree; }
			set { _returnTree = value; }
		}

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.Boolean RawFormat
		{
			get { return _rawFormat; }
			set { _rawFormat = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false.
		/// </summary>
		public bool Equals(QueryExecutionParameters other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// other must be non-null. The &amp;&amp; chain stops at the first field that differs, so
		/// later fields are only compared when all earlier ones match.
		/// </summary>
		protected bool IsEquals(QueryExecutionParameters other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._outputCatalogsAsText, other._outputCatalogsAsText) && update.Lib.Contracts.ObjectTools.Equals(this._maxRows, other._maxRows) && update.Lib.Contracts.ObjectTools.Equals(this._skipRows, other._skipRows) && update.Lib.Contracts.ObjectTools.Equals(this._link, other._link) && update.Lib.Contracts.ObjectTools.Equals(this._returnRecords, other._returnRecords) && update.Lib.Contracts.ObjectTools.Equals(this._returnGrid, other._returnGrid) && update.Lib.Contracts.ObjectTools.Equals(this._resolveParameter, other._resolveParameter) && update.Lib.Contracts.ObjectTools.Equals(this._returnTree, other._returnTree) && update.Lib.Contracts.ObjectTools.Equals(this._rawFormat, other._rawFormat));
		}
		
		/// <summary>
		/// A derived instance passes the as cast and is compared on these nine fields only.
		/// </summary>
		public override bool Equals(object obj)
		{
			QueryExecutionParameters comparedObject = obj as QueryExecutionParameters;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// Adds the nine per-field hashes instead of XOR-ing them. Each term comes from a field
		/// that IsEquals also compares. Whether the addition can overflow with an exception depends
		/// on the project's checked or unchecked setting.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode(_outputCatalogsAsText) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_maxRows) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_skipRows) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_link) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_returnRecords) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_returnGrid) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_resolveParameter) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_returnTree) + 
				update.Lib.Contracts.ObjectTools.GetHashCode(_rawFormat);
		}
		
		#endregion
		
		#region private setters
		
		/// <summary>
		/// Copies every field, including a null link. The link is shared by reference, not copied.
		/// </summary>
		public void Apply(QueryExecutionParameters other)
		{
			this._outputCatalogsAsText = other._outputCatalogsAsText;
			this._maxRows = other._maxRows;
			this._skipRows = other._skipRows;
			this._link = other._link;
			this._returnRecords = other._returnRecords;
			this._returnGrid = other._returnGrid;
			this._resolveParameter = other._resolveParameter;
			this._returnTree = other._returnTree;
			this._rawFormat = other._rawFormat;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(QueryExecutionParameters other)
		{
			// Value-type fields can never be null, so each bool and int is copied unconditionally.
			// As a result, false flags and zero counts in other still overwrite this instance.
			this._outputCatalogsAsText = other._outputCatalogsAsText;
			this._maxRows = other._maxRows;
			this._skipRows = other._skipRows;
			// Only the link is guarded. A null link in other keeps the current one.
			if (!global::System.Object.Equals(other._link, null)) 
			{
				this._link = other._link;
			}

			this._returnRecords = other._returnRecords;
			this._returnGrid = other._returnGrid;
			this._resolveParameter = other._resolveParameter;
			this._returnTree = other._returnTree;
			this._rawFormat = other._rawFormat;
		}
		#endregion
		
		#region ICloneable 

		/// <summary>
		/// Virtual so that a derived type can return its own copy. Clone and ICloneable.Clone both
		/// end here.
		/// </summary>
		protected virtual object MakeClone ()
		{
			return new QueryExecutionParameters(this);
		}

		public QueryExecutionParameters Clone()
		{
			return (QueryExecutionParameters)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }
}
