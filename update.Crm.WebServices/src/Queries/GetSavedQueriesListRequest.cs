/*
 * A request contract whose only data is one filter string, marked for DataContract serialization.
 * The value is set through a constructor or the Filter property. Equality and hashing look only at
 * that string, so two requests with the same filter compare equal and feed the same value to
 * ObjectTools.GetHashCode. Clone and ICloneable.Clone both go through the virtual MakeClone, which
 * calls the copy constructor. Apply and ApplyNonNulls overwrite the filter from another instance.
 */
namespace update.Crm.WebServices.Queries
{
	[global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
	[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute()]
	public class GetSavedQueriesListRequest : global::System.IEquatable<GetSavedQueriesListRequest>, global::System.ICloneable
	{
		private global::System.String _filter;

		#region Constructors

		public GetSavedQueriesListRequest()
		{
			
		}
		public GetSavedQueriesListRequest(global::System.String filter)
		{
			this._filter = filter;
		}
		/// <summary>
		/// Copy constructor used by MakeClone. toClone must not be null, because its field is read
		/// directly.
		/// </summary>
		public GetSavedQueriesListRequest(GetSavedQueriesListRequest toClone)
		{
			this._filter = (update.Lib.Contracts.ObjectTools.Clone(toClone._filter));
		}
		
		#endregion

		#region Public Properties

		[global::System.Runtime.Serialization.DataMemberAttribute]
		public global::System.String Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Goes through Equals(object), so a null argument returns false instead of throwing.
		/// </summary>
		public bool Equals(GetSavedQueriesListRequest other)
		{
			return this.Equals((object)other);
		}
		/// <summary>
		/// Assumes other is non-null. Equals(object) only reaches it after its null check.
		/// </summary>
		protected bool IsEquals(GetSavedQueriesListRequest other)
		{
			return (update.Lib.Contracts.ObjectTools.Equals(this._filter, other._filter));
		}
		
		public override bool Equals(object obj)
		{
			// The as cast gives null both for null and for an object of another type, so both
			// return false. A derived instance passes the cast and is compared on the filter
			// alone.
			GetSavedQueriesListRequest comparedObject = obj as GetSavedQueriesListRequest;
			return comparedObject != null && IsEquals(comparedObject);
		}
		
		public override int GetHashCode()
		{
			return 
				update.Lib.Contracts.ObjectTools.GetHashCode(_filter);
		}
		
		#endregion
		
		#region private setters
		
		public void Apply(GetSavedQueriesListRequest other)
		{
			this._filter = other._filter;
		}

		/// <summary>
		/// only non null values will be applied
		/// </summary>
		public void ApplyNonNulls(GetSavedQueriesListRequest other)
		{
			// A null filter in other keeps the current value, while an empty string still
			// overwrites it.
			if (!global::System.Object.Equals(other._filter, null)) 
			{
				this._filter = other._filter;
			}

		}
		#endregion
		
		#region ICloneable 

		/// <summary>
		/// Virtual so that a derived type can return a copy of its own type. Both Clone entry
		/// points end here.
		/// </summary>
		protected virtual object MakeClone ()
		{
			return new GetSavedQueriesListRequest(this);
		}

		public GetSavedQueriesListRequest Clone()
		{
			return (GetSavedQueriesListRequest)MakeClone();
		}

		object global::System.ICloneable.Clone()
		{	
			return this.MakeClone();
		}


		#endregion
    }
}
