/*
 * Request contract for fetching catalogs that carries two flags, AllCatalogs and Fixed, over WCF.
 * Every member handles both bools the same way: constructors assign or copy them, equality and
 * hashing go through ObjectTools, and both Apply and ApplyNonNulls copy them unconditionally.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class GetCatalogsRequest : System.IEquatable<GetCatalogsRequest>, System.ICloneable {

		public GetCatalogsRequest() {}

		public GetCatalogsRequest(bool allCatalogs, bool @fixed)  {
			_allCatalogs=allCatalogs;
			_fixed=@fixed;
		}

		public GetCatalogsRequest(GetCatalogsRequest toClone)  {
			_allCatalogs=ObjectTools.Clone(toClone._allCatalogs);
			_fixed=ObjectTools.Clone(toClone._fixed);
		}

		bool _allCatalogs;
		[DataMember]
		public bool AllCatalogs {
			get {
				return _allCatalogs;
			}
			set {
				_allCatalogs = value;
			}
		}

		bool _fixed;
		[DataMember]
		public bool Fixed {
			get {
				return _fixed;
			}
			set {
				_fixed = value;
			}
		}

		#region IEquatable Members
		public bool Equals(GetCatalogsRequest other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Both flags must match. Other must not be null, which the Equals overloads guarantee.
		/// </summary>
		protected bool IsEquals(GetCatalogsRequest other) {
			return
			    ObjectTools.Equals(_allCatalogs, other._allCatalogs) &&
			    ObjectTools.Equals(_fixed, other._fixed);
		}

		public override bool Equals(object obj) {
			GetCatalogsRequest other = obj as GetCatalogsRequest;
			return other != null && IsEquals(other);
		}

		/// <summary>
		/// Adds the hashes of the two flags compared in IsEquals.
		/// </summary>
		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_allCatalogs) +
			    ObjectTools.GetHashCode(_fixed);
		}
		#endregion

		#region IApplyable Members
		public void Apply(GetCatalogsRequest other) {
			_allCatalogs = other._allCatalogs;
			_fixed = other._fixed;
		}

		/// <summary>
		/// Same as Apply, since neither field is a reference type and there is no null to skip. A
		/// null other throws NullReferenceException.
		/// </summary>
		public void ApplyNonNulls(GetCatalogsRequest other) {
			_allCatalogs = other._allCatalogs;
			_fixed = other._fixed;
		}
		#endregion

		#region ICloneable Members

		protected virtual object MakeClone()
		{
			return new GetCatalogsRequest(this);
		}

		/// <summary>
		/// Typed clone; ICloneable.Clone returns the same MakeClone result as object.
		/// </summary>
		public GetCatalogsRequest Clone()
		{
			return (GetCatalogsRequest)MakeClone();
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
