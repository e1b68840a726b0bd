/*
 * Carries the input of a package import: the package xml, two flags, and the name and id of the
 * target configuration. Each value is a data member exposed through a plain property, and all five
 * take part in Equals and in the summed GetHashCode. The copy constructor, Apply and ApplyNonNulls
 * work field by field, and both Clone entry points route through the virtual MakeClone, so a
 * subclass can override it to return its own type.
 */
namespace update.Configuration.Contracts.Services {
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class ImportPackageRequest : global::System.IEquatable<ImportPackageRequest>, global::System.ICloneable {
	/// <summary>
	/// Only the two strings can be null; the flags and the id are false and 0 after the default
	/// constructor or when their members are absent from serialized data.
	/// </summary>
	private string _xml;
	private bool _onlyDefinition;
	private bool _keepTempTables;
	private string _targetConfigurationName;
	private int _targetConfigurationId;

	public ImportPackageRequest() {
	}


	public ImportPackageRequest(string xml, bool onlyDefinition, bool keepTempTables, string targetConfigurationName, int targetConfigurationId)
	{
	        _xml = xml;
	        _onlyDefinition = onlyDefinition;
	        _keepTempTables = keepTempTables;
	        _targetConfigurationName = targetConfigurationName;
	        _targetConfigurationId = targetConfigurationId;
	}

	public ImportPackageRequest(ImportPackageRequest toClone) {
		// Each field passes through ObjectTools.Clone, whereas Apply below assigns the other
		// instance's values directly.
		_xml = ObjectTools.Clone(toClone._xml);
		_onlyDefinition = ObjectTools.Clone(toClone._onlyDefinition);
		_keepTempTables = ObjectTools.Clone(toClone._keepTempTables);
		_targetConfigurationName = ObjectTools.Clone(toClone._targetConfigurationName);
		_targetConfigurationId = ObjectTools.Clone(toClone._targetConfigurationId);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public string Xml {
		get { return _xml; }
		set { _xml = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool OnlyDefinition {
		get { return _onlyDefinition; }
		set { _onlyDefinition = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool KeepTempTables {
		get { return _keepTempTables; }
		set { _keepTempTables = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public string TargetConfigurationName {
		get { return _targetConfigurationName; }
		set { _targetConfigurationName = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public int TargetConfigurationId {
		get { return _targetConfigurationId; }
		set { _targetConfigurationId = value; }
	}

	public override bool Equals(object obj)
	{
	        ImportPackageRequest toCompare = (obj as ImportPackageRequest);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(ImportPackageRequest other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(ImportPackageRequest other)
	{
		return ObjectTools.Equals(this._xml, other._xml) && ObjectTools.Equals(this._onlyDefinition, other._onlyDefinition) && ObjectTools.Equals(this._keepTempTables, other._keepTempTables) && ObjectTools.Equals(this._targetConfigurationName, other._targetConfigurationName) && ObjectTools.Equals(this._targetConfigurationId, other._targetConfigurationId);
	}

	public override int GetHashCode() {
		// The hash is a plain sum of five terms, so two requests that differ only in which flag is
		// set (true/false versus false/true) add the same terms and collide, though Equals
		// separates them.
		return ObjectTools.GetHashCode(_xml) + ObjectTools.GetHashCode(_onlyDefinition) + ObjectTools.GetHashCode(_keepTempTables) + ObjectTools.GetHashCode(_targetConfigurationName) + ObjectTools.GetHashCode(_targetConfigurationId);
	}

	public void Apply(ImportPackageRequest other) {
			_xml = other._xml;
			_onlyDefinition = other._onlyDefinition;
			_keepTempTables = other._keepTempTables;
			_targetConfigurationName = other._targetConfigurationName;
			_targetConfigurationId = other._targetConfigurationId;
	}

	public void ApplyNonNulls(ImportPackageRequest other) {
		// The null guards cover only the two strings; both flags and the id are always copied.
		// Applying an other whose flags are false therefore clears flags set here, while a null
		// xml in other leaves this xml untouched.
		if(!object.Equals(other._xml, default(string)))
			_xml = other._xml;
			_onlyDefinition = other._onlyDefinition;
			_keepTempTables = other._keepTempTables;
		if(!object.Equals(other._targetConfigurationName, default(string)))
			_targetConfigurationName = other._targetConfigurationName;
			_targetConfigurationId = other._targetConfigurationId;
	}

	protected virtual object MakeClone() {
		return new ImportPackageRequest(this);
	}

	public ImportPackageRequest Clone() {
		return (ImportPackageRequest)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

}
