/*
 * Request contract that names catalogs by number, with an int sync mode and a flag, for transfer
 * over WCF. Like the other contracts in this namespace, it can be constructed, compared, hashed,
 * merged and cloned. The int array is compared, hashed and cloned through ObjectTools overloads
 * that take ObjectTools.Equals, GetHashCode or Clone as an extra argument, while the two scalars
 * use the one-value forms.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class CatalogUpdateRequest : System.IEquatable<CatalogUpdateRequest>, System.ICloneable {

		public CatalogUpdateRequest() {}

		/// <summary>
		/// fixed is a C# keyword, so the @ prefix lets it serve as the parameter name. The array is
		/// stored as passed, so the caller and this request share it.
		/// </summary>
		public CatalogUpdateRequest(int[] catalogNrs, int syncMode, bool @fixed)  {
			_catalogNrs=catalogNrs;
			_syncMode=syncMode;
			_fixed=@fixed;
		}

		public CatalogUpdateRequest(CatalogUpdateRequest toClone)  {
			// The array field uses the Clone overload that also receives ObjectTools.Clone. A null
			// toClone throws here.
			_catalogNrs=ObjectTools.Clone(toClone._catalogNrs, ObjectTools.Clone);
			_syncMode=ObjectTools.Clone(toClone._syncMode);
			_fixed=ObjectTools.Clone(toClone._fixed);
		}

		int[] _catalogNrs;
		[DataMember]
		public int[] CatalogNrs {
			get {
				return _catalogNrs;
			}
			set {
				_catalogNrs = value;
			}
		}

		int _syncMode;
		[DataMember]
		public int SyncMode {
			get {
				return _syncMode;
			}
			set {
				_syncMode = value;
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
		public bool Equals(CatalogUpdateRequest other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Assumes other is not null, which both Equals overloads ensure; the array is checked
		/// first.
		/// </summary>
		protected bool IsEquals(CatalogUpdateRequest other) {
			return
			    ObjectTools.Equals(_catalogNrs, other._catalogNrs, ObjectTools.Equals) &&
			    ObjectTools.Equals(_syncMode, other._syncMode) &&
			    ObjectTools.Equals(_fixed, other._fixed);
		}

		public override bool Equals(object obj) {
			CatalogUpdateRequest other = obj as CatalogUpdateRequest;
			return other != null && IsEquals(other);
		}

		/// <summary>
		/// The array's hash comes from the overload given ObjectTools.GetHashCode; the sum matches
		/// the fields compared in IsEquals.
		/// </summary>
		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_catalogNrs, ObjectTools.GetHashCode) +
			    ObjectTools.GetHashCode(_syncMode) +
			    ObjectTools.GetHashCode(_fixed);
		}
		#endregion

		#region IApplyable Members
		/// <summary>
		/// Only the array reference is copied, so afterwards both requests share one array and a
		/// change to its items shows in both.
		/// </summary>
		public void Apply(CatalogUpdateRequest other) {
			_catalogNrs = other._catalogNrs;
			_syncMode = other._syncMode;
			_fixed = other._fixed;
		}

		/// <summary>
		/// Like the other ApplyNonNulls methods, this one leaves CatalogNrs in place when the source's is null.
		/// </summary>
		public void ApplyNonNulls(CatalogUpdateRequest other) {
			// default(int[]) is null, so this is the null test; an empty array is not null and
			// still replaces the current one.
			if(!object.Equals(other._catalogNrs, default(int[])))
				_catalogNrs = other._catalogNrs;
			_syncMode = other._syncMode;
			_fixed = other._fixed;
		}
		#endregion

		#region ICloneable Members

		protected virtual object MakeClone()
		{
			return new CatalogUpdateRequest(this);
		}

		public CatalogUpdateRequest Clone()
		{
			return (CatalogUpdateRequest)MakeClone();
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
