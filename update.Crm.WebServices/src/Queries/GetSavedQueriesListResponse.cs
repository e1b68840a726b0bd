/*
 * A response contract holding one array of NamedListItem, marked for DataContract serialization.
 * Equality, hashing and cloning hand the array to ObjectTools overloads together with a
 * per-element delegate, so each item also passes through ObjectTools rather than only the array
 * reference. Clone goes through the virtual MakeClone into the copy constructor. Apply and
 * ApplyNonNulls replace the array reference with the one held by another instance.
 */
namespace update.Crm.WebServices.Queries
{
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class GetSavedQueriesListResponse : global::System.IEquatable<GetSavedQueriesListResponse>, global::System.ICloneable
	{
		/// <summary>
		/// May be null. ApplyNonNulls treats null as "no value" and keeps the current array.
		/// </summary>
		private NamedListItem[] _items;

		#region Constructors

		public GetSavedQueriesListResponse()
		{
			
		}
		/// <summary>
		/// Stores the caller's array reference as given, so later writes to that array are visible
		/// through Items.
		/// </summary>
		public GetSavedQueriesListResponse(NamedListItem[] items)
		{
			this._items = items;
		}
		/// <summary>
		/// Passes the array and a per-element clone delegate to ObjectTools.Clone, so each
		/// NamedListItem is also handed to ObjectTools.Clone&lt;NamedListItem&gt;.
		/// </summary>
		public GetSavedQueriesListResponse(GetSavedQueriesListResponse toClone)
		{
			this._items = (update.Lib.Contracts.ObjectTools.Clone<NamedListItem>(toClone._items, new update.Lib.Contracts.CloneMethod<NamedListItem>(update.Lib.Contracts.ObjectTools.Clone<NamedListItem>)));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public NamedListItem[] Items
		{
			get { return _items; }
			set { _items = value; }
		}

		#endregion
		
		#region Public Methods
		
		public bool Equals(GetSavedQueriesListResponse other)
		{
			return this.Equals((object)other);
		}
		protected bool IsEquals(GetSavedQueriesListResponse other)
		{
			// other must be non-null. The per-element predicate lets ObjectTools compare the two
			// arrays item by item.
			return (update.Lib.Contracts.ObjectTools.Equals(this._items, other._items, new update.Lib.Contracts.EqualsPredicate<NamedListItem>(update.Lib.Contracts.ObjectTools.Equals<NamedListItem>)));
		}
		
		public override bool Equals(object obj)
		{
			GetSavedQueriesListResponse comparedObject = obj as GetSavedQueriesListResponse;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		/// <summary>
		/// The only field supplies the whole hash, computed with a per-element HashCoder delegate.
		/// </summary>
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode<NamedListItem>(_items, new update.Lib.Contracts.HashCoder<NamedListItem>(update.Lib.Contracts.ObjectTools.GetHashCode<NamedListItem>));
		}
		
		#endregion
		
		#region private setters
		
		public void Apply(GetSavedQueriesListResponse other)
		{
			// Both instances end up sharing one array. Clone first if they must change
			// independently.
			this._items = other._items;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(GetSavedQueriesListResponse other)
		{
			// A null array in other leaves this instance's items untouched, while an empty array
			// still replaces them.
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
			return new GetSavedQueriesListResponse(this);
		}

		public GetSavedQueriesListResponse Clone()
		{
			return (GetSavedQueriesListResponse)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }
}
