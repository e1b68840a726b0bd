/*
 * Holds the values that identify a package and its source configuration for an export: the package
 * name, the configuration name and the configuration id. All three travel as data members and take
 * part in Equals and GetHashCode. The copy constructor, Apply and ApplyNonNulls all work field by
 * field, and both Clone entry points route through the virtual MakeClone.
 */
namespace update.Configuration.Contracts.Services {
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class ExportPackageRequest : global::System.IEquatable<ExportPackageRequest>, global::System.ICloneable {
	private string _packageName;
	private string _sourceConfigurationName;
	private int _sourceConfigurationId;

	public ExportPackageRequest() {
	}


	public ExportPackageRequest(string packageName, string sourceConfigurationName, int sourceConfigurationId)
	{
	        _packageName = packageName;
	        _sourceConfigurationName = sourceConfigurationName;
	        _sourceConfigurationId = sourceConfigurationId;
	}

	public ExportPackageRequest(ExportPackageRequest toClone) {
		_packageName = ObjectTools.Clone(toClone._packageName);
		_sourceConfigurationName = ObjectTools.Clone(toClone._sourceConfigurationName);
		_sourceConfigurationId = ObjectTools.Clone(toClone._sourceConfigurationId);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public string PackageName {
		get { return _packageName; }
		set { _packageName = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public string SourceConfigurationName {
		get { return _sourceConfigurationName; }
		set { _sourceConfigurationName = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public int SourceConfigurationId {
		get { return _sourceConfigurationId; }
		set { _sourceConfigurationId = value; }
	}

	public override bool Equals(object obj)
	{
	        ExportPackageRequest toCompare = (obj as ExportPackageRequest);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(ExportPackageRequest other)
	{
	        // Going through Equals(object) makes a null other yield false instead of reaching
	        // IsEquals, which would dereference it.
	        return this.Equals((object) other);
	}

	protected bool IsEquals(ExportPackageRequest other)
	{
		return ObjectTools.Equals(this._packageName, other._packageName) && ObjectTools.Equals(this._sourceConfigurationName, other._sourceConfigurationName) && ObjectTools.Equals(this._sourceConfigurationId, other._sourceConfigurationId);
	}

	public override int GetHashCode() {
		// The three hashes are simply added, so the result ignores which field a value sits in:
		// swapping the values of the two string fields gives the same sum, while Equals still
		// tells the instances apart.
		return ObjectTools.GetHashCode(_packageName) + ObjectTools.GetHashCode(_sourceConfigurationName) + ObjectTools.GetHashCode(_sourceConfigurationId);
	}

	public void Apply(ExportPackageRequest other) {
			_packageName = other._packageName;
			_sourceConfigurationName = other._sourceConfigurationName;
			_sourceConfigurationId = other._sourceConfigurationId;
	}

	public void ApplyNonNulls(ExportPackageRequest other) {
		// Only the strings are guarded against null; the int id is always copied. For example,
		// applying an other built with the default constructor keeps both names here but resets
		// the id to 0.
		if(!object.Equals(other._packageName, default(string)))
			_packageName = other._packageName;
		if(!object.Equals(other._sourceConfigurationName, default(string)))
			_sourceConfigurationName = other._sourceConfigurationName;
			_sourceConfigurationId = other._sourceConfigurationId;
	}

	protected virtual object MakeClone() {
		return new ExportPackageRequest(this);
	}

	public ExportPackageRequest Clone() {
		return (ExportPackageRequest)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

}
