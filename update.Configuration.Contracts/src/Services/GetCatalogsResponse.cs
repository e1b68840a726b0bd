/*
 * Response contract that holds an array of Catalog objects and is serialized over WCF. Equality,
 * hashing and cloning hand the array to ObjectTools together with the generic Catalog forms of its
 * functions. Apply and ApplyNonNulls replace the array reference.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class GetCatalogsResponse : System.IEquatable<GetCatalogsResponse>, System.ICloneable {

		public GetCatalogsResponse() {}

		public GetCatalogsResponse(Catalog[] catalogs)  {
			_catalogs=catalogs;
		}

		public GetCatalogsResponse(GetCatalogsResponse toClone)  {
			// Passes the generic ObjectTools.Clone<Catalog>, where the int and string arrays in
			// the other requests pass plain ObjectTools.Clone.
			_catalogs=ObjectTools.Clone(toClone._catalogs, ObjectTools.Clone<Catalog>);
		}

		Catalog[] _catalogs;
		[DataMember]
		public Catalog[] Catalogs {
			get {
				return _catalogs;
			}
			set {
				_catalogs = value;
			}
		}

		#region IEquatable Members
		public bool Equals(GetCatalogsResponse other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Passes ObjectTools.Equals&lt;Catalog&gt; for the items. Other must not be null, which
		/// Equals(object) ensures.
		/// </summary>
		protected bool IsEquals(GetCatalogsResponse other) {
			return
			    ObjectTools.Equals(_catalogs, other._catalogs, ObjectTools.Equals<Catalog>);
		}

		public override bool Equals(object obj) {
			GetCatalogsResponse other = obj as GetCatalogsResponse;
			return other != null && IsEquals(other);
		}

		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_catalogs, ObjectTools.GetHashCode<Catalog>);
		}
		#endregion

		#region IApplyable Members
		/// <summary>
		/// Shares the array, so a change to one of its Catalog items through either response shows
		/// in both.
		/// </summary>
		public void Apply(GetCatalogsResponse other) {
			_catalogs = other._catalogs;
		}

		public void ApplyNonNulls(GetCatalogsResponse other) {
			// Keeps the current array when other's is null; an empty array is not null and still
			// replaces it.
			if (!object.Equals(other._catalogs, null)) _catalogs = other._catalogs;
		}
		#endregion

		#region ICloneable Members

		protected virtual object MakeClone()
		{
			return new GetCatalogsResponse(this);
		}

		public GetCatalogsResponse Clone()
		{
			return (GetCatalogsResponse)MakeClone();
		}

		#region Explicit clone interface implementations
		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
		#endregion
		#endregion
	}
}
