/*
 * Carries an array of Catalog values as a data contract whose only serialized member is the
 * Catalogs property. Equality and hashing go element-wise through ObjectTools overloads that take
 * a per-element function. Cloning goes through the virtual MakeClone, so the typed Clone and
 * ICloneable.Clone return the same kind of copy.
 */
namespace update.Configuration.Contracts.Services {
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class CatalogUpdateResponse : global::System.IEquatable<CatalogUpdateResponse>, global::System.ICloneable {
	private Catalog[] _catalogs;

	public CatalogUpdateResponse() {
	}


	public CatalogUpdateResponse(Catalog[] catalogs)
	{
	        _catalogs = catalogs;
	}

	public CatalogUpdateResponse(CatalogUpdateResponse toClone) {
		// The array is passed with ObjectTools.Clone as its element function; a null toClone
		// throws NullReferenceException before anything is assigned.
		_catalogs = ObjectTools.Clone(toClone._catalogs, ObjectTools.Clone);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public Catalog[] Catalogs {
		get { return _catalogs; }
		set { _catalogs = value; }
	}

	public override bool Equals(object obj)
	{
	        CatalogUpdateResponse toCompare = (obj as CatalogUpdateResponse);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(CatalogUpdateResponse other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(CatalogUpdateResponse other)
	{
		return ObjectTools.Equals(this._catalogs, other._catalogs, ObjectTools.Equals);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_catalogs, ObjectTools.GetHashCode);
	}

	public void Apply(CatalogUpdateResponse other) {
			// Unlike the copy constructor, Apply shares the other instance's array object, so an
			// element changed through one response is visible through the other.
			_catalogs = other._catalogs;
	}

	public void ApplyNonNulls(CatalogUpdateResponse other) {
		// Only a null array in other leaves the current one in place; an empty array is not null
		// and does replace it.
		if(!object.Equals(other._catalogs, default(Catalog[])))
			_catalogs = other._catalogs;
	}

	protected virtual object MakeClone() {
		return new CatalogUpdateResponse(this);
	}

	public CatalogUpdateResponse Clone() {
		return (CatalogUpdateResponse)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

}
