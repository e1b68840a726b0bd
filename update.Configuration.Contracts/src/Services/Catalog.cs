/*
 * Holds ten serializable values that describe one catalog and carries them over a WCF data
 * contract. An instance comes from the parameterless or full constructor, or is copied through the
 * copy constructor, which Clone reaches via MakeClone. Another instance can be merged in with
 * Apply, which overwrites everything, or with ApplyNonNulls, which keeps strings whose source
 * value is null. Equality and hashing compare field values through ObjectTools rather than
 * references, so two distinct objects with the same contents are equal. GetCatalogsResponse
 * carries arrays of this type.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	/// <summary>
	/// Only the properties marked DataMember are serialized under this namespace; a new field needs
	/// the attribute on its property, or it is left out of the serialized form.
	/// </summary>
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class Catalog : System.IEquatable<Catalog>, System.ICloneable {

		/// <summary>
		/// Every field keeps its default: numbers 0, CatalogInDatabase false, strings null and
		/// LastSynchDate DateTime.MinValue.
		/// </summary>
		public Catalog() {}

		/// <summary>
		/// Each argument is assigned as given, with no checks, so null strings and any int values,
		/// negative ones included, are accepted.
		/// </summary>
		public Catalog(int catalogNr, int parentCatalogNr, string catalogName, string parentCatalogName, string infoAreaId, int fieldId, int usageCount, bool catalogInDatabase, int valuesInDatabase, System.DateTime lastSynchDate)  {
			_catalogNr=catalogNr;
			_parentCatalogNr=parentCatalogNr;
			_catalogName=catalogName;
			_parentCatalogName=parentCatalogName;
			_infoAreaId=infoAreaId;
			_fieldId=fieldId;
			_usageCount=usageCount;
			_catalogInDatabase=catalogInDatabase;
			_valuesInDatabase=valuesInDatabase;
			_lastSynchDate=lastSynchDate;
		}

		/// <summary>
		/// Each field goes through ObjectTools.Clone. A null toClone throws NullReferenceException
		/// at the first field.
		/// </summary>
		public Catalog(Catalog toClone)  {
			_catalogNr=ObjectTools.Clone(toClone._catalogNr);
			_parentCatalogNr=ObjectTools.Clone(toClone._parentCatalogNr);
			_catalogName=ObjectTools.Clone(toClone._catalogName);
			_parentCatalogName=ObjectTools.Clone(toClone._parentCatalogName);
			_infoAreaId=ObjectTools.Clone(toClone._infoAreaId);
			_fieldId=ObjectTools.Clone(toClone._fieldId);
			_usageCount=ObjectTools.Clone(toClone._usageCount);
			_catalogInDatabase=ObjectTools.Clone(toClone._catalogInDatabase);
			_valuesInDatabase=ObjectTools.Clone(toClone._valuesInDatabase);
			_lastSynchDate=ObjectTools.Clone(toClone._lastSynchDate);
		}

		int _catalogNr;
		[DataMember]
		public int CatalogNr {
			get {
				return _catalogNr;
			}
			set {
				_catalogNr = value;
			}
		}

		int _parentCatalogNr;
		[DataMember]
		public int ParentCatalogNr {
			get {
				return _parentCatalogNr;
			}
			set {
				_parentCatalogNr = value;
			}
		}

		string _catalogName;
		[DataMember]
		public string CatalogName {
			get {
				return _catalogName;
			}
			set {
				_catalogName = value;
			}
		}

		string _parentCatalogName;
		[DataMember]
		public string ParentCatalogName {
			get {
				return _parentCatalogName;
			}
			set {
				_parentCatalogName = value;
			}
		}

		string _infoAreaId;
		[DataMember]
		public string InfoAreaId {
			get {
				return _infoAreaId;
			}
			set {
				_infoAreaId = value;
			}
		}

		int _fieldId;
		[DataMember]
		public int FieldId {
			get {
				return _fieldId;
			}
			set {
				_fieldId = value;
			}
		}

		int _usageCount;
		[DataMember]
		public int UsageCount {
			get {
				return _usageCount;
			}
			set {
				_usageCount = value;
			}
		}

		bool _catalogInDatabase;
		[DataMember]
		public bool CatalogInDatabase {
			get {
				return _catalogInDatabase;
			}
			set {
				_catalogInDatabase = value;
			}
		}

		int _valuesInDatabase;
		[DataMember]
		public int ValuesInDatabase {
			get {
				return _valuesInDatabase;
			}
			set {
				_valuesInDatabase = value;
			}
		}

		System.DateTime _lastSynchDate;
		[DataMember]
		public System.DateTime LastSynchDate {
			get {
				return _lastSynchDate;
			}
			set {
				_lastSynchDate = value;
			}
		}

		#region IEquatable Members
		/// <summary>
		/// The cast to object sends the typed overload down the same path as Equals(object), so a
		/// null other gives false instead of throwing.
		/// </summary>
		public bool Equals(Catalog other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Assumes other is not null. The &amp;&amp; chain stops at the first field that differs. A
		/// field added here must also be added to GetHashCode, or equal instances could hash
		/// differently.
		/// </summary>
		protected bool IsEquals(Catalog other) {
			return
			    ObjectTools.Equals(_catalogNr, other._catalogNr) &&
			    ObjectTools.Equals(_parentCatalogNr, other._parentCatalogNr) &&
			    ObjectTools.Equals(_catalogName, other._catalogName) &&
			    ObjectTools.Equals(_parentCatalogName, other._parentCatalogName) &&
			    ObjectTools.Equals(_infoAreaId, other._infoAreaId) &&
			    ObjectTools.Equals(_fieldId, other._fieldId) &&
			    ObjectTools.Equals(_usageCount, other._usageCount) &&
			    ObjectTools.Equals(_catalogInDatabase, other._catalogInDatabase) &&
			    ObjectTools.Equals(_valuesInDatabase, other._valuesInDatabase) &&
			    ObjectTools.Equals(_lastSynchDate, other._lastSynchDate);
		}

		/// <summary>
		/// The as cast turns null or a non-Catalog into null, which gives false. An instance of a
		/// class derived from Catalog passes the cast and is compared on these ten fields only.
		/// </summary>
		public override bool Equals(object obj) {
			Catalog other = obj as Catalog;
			return other != null && IsEquals(other);
		}

		/// <summary>
		/// Adds the hashes of the same ten fields that IsEquals compares, so instances that are
		/// equal also hash alike.
		/// </summary>
		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_catalogNr) +
			    ObjectTools.GetHashCode(_parentCatalogNr) +
			    ObjectTools.GetHashCode(_catalogName) +
			    ObjectTools.GetHashCode(_parentCatalogName) +
			    ObjectTools.GetHashCode(_infoAreaId) +
			    ObjectTools.GetHashCode(_fieldId) +
			    ObjectTools.GetHashCode(_usageCount) +
			    ObjectTools.GetHashCode(_catalogInDatabase) +
			    ObjectTools.GetHashCode(_valuesInDatabase) +
			    ObjectTools.GetHashCode(_lastSynchDate);
		}
		#endregion

		#region IApplyable Members
		/// <summary>
		/// Overwrites all ten fields, null strings included. A null other throws
		/// NullReferenceException.
		/// </summary>
		public void Apply(Catalog other) {
			_catalogNr = other._catalogNr;
			_parentCatalogNr = other._parentCatalogNr;
			_catalogName = other._catalogName;
			_parentCatalogName = other._parentCatalogName;
			_infoAreaId = other._infoAreaId;
			_fieldId = other._fieldId;
			_usageCount = other._usageCount;
			_catalogInDatabase = other._catalogInDatabase;
			_valuesInDatabase = other._valuesInDatabase;
			_lastSynchDate = other._lastSynchDate;
		}

		/// <summary>
		/// Ints, the bool and the DateTime are always copied because they cannot be null; only the
		/// three strings are guarded. Example: if CatalogName is "A" here and null in other, it
		/// stays "A", but a CatalogNr of 0 in other still overwrites this one.
		/// </summary>
		public void ApplyNonNulls(Catalog other) {
			_catalogNr = other._catalogNr;
			_parentCatalogNr = other._parentCatalogNr;
			if (!object.Equals(other._catalogName, null)) _catalogName = other._catalogName;
			if (!object.Equals(other._parentCatalogName, null)) _parentCatalogName = other._parentCatalogName;
			if (!object.Equals(other._infoAreaId, null)) _infoAreaId = other._infoAreaId;
			_fieldId = other._fieldId;
			_usageCount = other._usageCount;
			_catalogInDatabase = other._catalogInDatabase;
			_valuesInDatabase = other._valuesInDatabase;
			_lastSynchDate = other._lastSynchDate;
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Virtual so a derived class can return its own type. Clone and ICloneable.Clone both go
		/// through here, and Clone's cast requires the result to be a Catalog.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new Catalog(this);
		}

		public Catalog Clone()
		{
			return (Catalog)MakeClone();
		}

		#region Explicit clone interface implementations
		/// <summary>
		/// The explicit interface version returns object, for callers that know only ICloneable.
		/// </summary>
		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
		#endregion
		#endregion
	}
}
