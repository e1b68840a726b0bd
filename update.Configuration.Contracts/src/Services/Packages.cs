/*
 * Defines the request and response data contracts for listing, updating, creating and deleting
 * packages, each a small class built on the same pattern. Properties marked as data members form
 * the serialized surface. Equals(T) funnels into Equals(object), which type-checks with as and
 * then compares fields in the protected IsEquals, while GetHashCode adds per-field hashes. Apply
 * copies every field from another instance; ApplyNonNulls skips null reference fields but always
 * copies bool and int fields. The copy constructor passes fields through ObjectTools.Clone, and
 * typed Clone and ICloneable.Clone both call the virtual MakeClone.
 */
namespace update.Configuration.Contracts.Services {
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class GetPackagesRequest : global::System.IEquatable<GetPackagesRequest>, global::System.ICloneable {
	/// <summary>
	/// Null means no name was given, and ApplyNonNulls treats it as absent.
	/// </summary>
	private string _packageName;
	private bool _includePackageUnits;

	public GetPackagesRequest() {
	}


	public GetPackagesRequest(string packageName, bool includePackageUnits)
	{
	        _packageName = packageName;
	        _includePackageUnits = includePackageUnits;
	}

	public GetPackagesRequest(GetPackagesRequest toClone) {
		_packageName = ObjectTools.Clone(toClone._packageName);
		_includePackageUnits = ObjectTools.Clone(toClone._includePackageUnits);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public string PackageName {
		get { return _packageName; }
		set { _packageName = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool IncludePackageUnits {
		get { return _includePackageUnits; }
		set { _includePackageUnits = value; }
	}

	public override bool Equals(object obj)
	{
	        GetPackagesRequest toCompare = (obj as GetPackagesRequest);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(GetPackagesRequest other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(GetPackagesRequest other)
	{
		return ObjectTools.Equals(this._packageName, other._packageName) && ObjectTools.Equals(this._includePackageUnits, other._includePackageUnits);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_packageName) + ObjectTools.GetHashCode(_includePackageUnits);
	}

	public void Apply(GetPackagesRequest other) {
			_packageName = other._packageName;
			_includePackageUnits = other._includePackageUnits;
	}

	public void ApplyNonNulls(GetPackagesRequest other) {
		// If other comes from the default constructor, the name here is kept because other's is
		// null, but the flag is overwritten with false.
		if(!object.Equals(other._packageName, default(string)))
			_packageName = other._packageName;
			_includePackageUnits = other._includePackageUnits;
	}

	protected virtual object MakeClone() {
		return new GetPackagesRequest(this);
	}

	public GetPackagesRequest Clone() {
		return (GetPackagesRequest)MakeClone();
	}

	/// <summary>
	/// Explicit ICloneable implementation: a caller holding only an ICloneable gets the same
	/// MakeClone result as the typed Clone, typed as object.
	/// </summary>
	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class GetPackagesResponse : global::System.IEquatable<GetPackagesResponse>, global::System.ICloneable {
	private Package[] _packages;

	public GetPackagesResponse() {
	}


	public GetPackagesResponse(Package[] packages)
	{
	        _packages = packages;
	}

	public GetPackagesResponse(GetPackagesResponse toClone) {
		// The array goes to ObjectTools.Clone together with ObjectTools.Clone as the function for
		// its elements; Apply further down instead assigns the other array reference as is.
		_packages = ObjectTools.Clone(toClone._packages, ObjectTools.Clone);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public Package[] Packages {
		get { return _packages; }
		set { _packages = value; }
	}

	public override bool Equals(object obj)
	{
	        GetPackagesResponse toCompare = (obj as GetPackagesResponse);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(GetPackagesResponse other)
	{
	        // Routing through Equals(object) means a null other yields false instead of reaching
	        // IsEquals.
	        return this.Equals((object) other);
	}

	protected bool IsEquals(GetPackagesResponse other)
	{
		return ObjectTools.Equals(this._packages, other._packages, ObjectTools.Equals);
	}

	public override int GetHashCode() {
		// Uses the overload that takes ObjectTools.GetHashCode as its per-element function,
		// mirroring the element-wise comparison in IsEquals.
		return ObjectTools.GetHashCode(_packages, ObjectTools.GetHashCode);
	}

	public void Apply(GetPackagesResponse other) {
			// After Apply both instances refer to the same array object, so setting an element
			// through one response is visible through the other.
			_packages = other._packages;
	}

	public void ApplyNonNulls(GetPackagesResponse other) {
		// Only a null array is skipped; an empty array replaces the current one.
		if(!object.Equals(other._packages, default(Package[])))
			_packages = other._packages;
	}

	/// <summary>
	/// Declared virtual so a derived response can return its own type from both Clone methods
	/// without changing them.
	/// </summary>
	protected virtual object MakeClone() {
		return new GetPackagesResponse(this);
	}

	public GetPackagesResponse Clone() {
		return (GetPackagesResponse)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class UpdatePackageRequest : global::System.IEquatable<UpdatePackageRequest>, global::System.ICloneable {
	private Package _package;
	private bool _updatePackageUnits;

	public UpdatePackageRequest() {
	}


	public UpdatePackageRequest(Package package, bool updatePackageUnits)
	{
	        _package = package;
	        _updatePackageUnits = updatePackageUnits;
	}

	public UpdatePackageRequest(UpdatePackageRequest toClone) {
		// The single Package goes through the non-array ObjectTools.Clone overload, unlike the
		// Package array in GetPackagesResponse.
		_package = ObjectTools.Clone(toClone._package);
		_updatePackageUnits = ObjectTools.Clone(toClone._updatePackageUnits);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public Package Package {
		get { return _package; }
		set { _package = value; }
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool UpdatePackageUnits {
		get { return _updatePackageUnits; }
		set { _updatePackageUnits = value; }
	}

	public override bool Equals(object obj)
	{
	        UpdatePackageRequest toCompare = (obj as UpdatePackageRequest);
	        // For null or any other object type, as yields null and the result is false without
	        // calling IsEquals.
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(UpdatePackageRequest other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(UpdatePackageRequest other)
	{
		// Both fields must match, and the Package comparison is whatever ObjectTools.Equals
		// decides for the two Package references.
		return ObjectTools.Equals(this._package, other._package) && ObjectTools.Equals(this._updatePackageUnits, other._updatePackageUnits);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_package) + ObjectTools.GetHashCode(_updatePackageUnits);
	}

	public void Apply(UpdatePackageRequest other) {
			_package = other._package;
			_updatePackageUnits = other._updatePackageUnits;
	}

	public void ApplyNonNulls(UpdatePackageRequest other) {
		// Example: if this holds package P with the flag true, and other has a null package with
		// the flag false, the result keeps P but the flag becomes false.
		if(!object.Equals(other._package, default(Package)))
			_package = other._package;
			_updatePackageUnits = other._updatePackageUnits;
	}

	protected virtual object MakeClone() {
		return new UpdatePackageRequest(this);
	}

	public UpdatePackageRequest Clone() {
		return (UpdatePackageRequest)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class UpdatePackageResponse : global::System.IEquatable<UpdatePackageResponse>, global::System.ICloneable {
	private Package _package;

	public UpdatePackageResponse() {
	}


	public UpdatePackageResponse(Package package)
	{
	        _package = package;
	}

	public UpdatePackageResponse(UpdatePackageResponse toClone) {
		// A null toClone throws NullReferenceException when its field is read, so callers must
		// pass an instance.
		_package = ObjectTools.Clone(toClone._package);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public Package Package {
		get { return _package; }
		set { _package = value; }
	}

	public override bool Equals(object obj)
	{
	        UpdatePackageResponse toCompare = (obj as UpdatePackageResponse);
	        // This null test is the only guard, because IsEquals dereferences other without
	        // checking it.
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(UpdatePackageResponse other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(UpdatePackageResponse other)
	{
		return ObjectTools.Equals(this._package, other._package);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_package);
	}

	public void Apply(UpdatePackageResponse other) {
			_package = other._package;
	}

	public void ApplyNonNulls(UpdatePackageResponse other) {
		// A response carrying no package leaves this one's package as it was.
		if(!object.Equals(other._package, default(Package)))
			_package = other._package;
	}

	protected virtual object MakeClone() {
		return new UpdatePackageResponse(this);
	}

	public UpdatePackageResponse Clone() {
		return (UpdatePackageResponse)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class CreatePackageRequest : global::System.IEquatable<CreatePackageRequest>, global::System.ICloneable {
	private Package _package;

	public CreatePackageRequest() {
	}


	public CreatePackageRequest(Package package)
	{
	        _package = package;
	}

	public CreatePackageRequest(CreatePackageRequest toClone) {
		_package = ObjectTools.Clone(toClone._package);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public Package Package {
		get { return _package; }
		set { _package = value; }
	}

	public override bool Equals(object obj)
	{
	        CreatePackageRequest toCompare = (obj as CreatePackageRequest);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(CreatePackageRequest other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(CreatePackageRequest other)
	{
		return ObjectTools.Equals(this._package, other._package);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_package);
	}

	public void Apply(CreatePackageRequest other) {
			_package = other._package;
	}

	public void ApplyNonNulls(CreatePackageRequest other) {
		// An other without a package changes nothing, so ApplyNonNulls between two
		// default-constructed requests has no effect.
		if(!object.Equals(other._package, default(Package)))
			_package = other._package;
	}

	protected virtual object MakeClone() {
		return new CreatePackageRequest(this);
	}

	public CreatePackageRequest Clone() {
		return (CreatePackageRequest)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class CreatePackageResponse : global::System.IEquatable<CreatePackageResponse>, global::System.ICloneable {
	private Package _package;

	public CreatePackageResponse() {
	}


	public CreatePackageResponse(Package package)
	{
	        _package = package;
	}

	public CreatePackageResponse(CreatePackageResponse toClone) {
		_package = ObjectTools.Clone(toClone._package);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public Package Package {
		get { return _package; }
		set { _package = value; }
	}

	public override bool Equals(object obj)
	{
	        CreatePackageResponse toCompare = (obj as CreatePackageResponse);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(CreatePackageResponse other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(CreatePackageResponse other)
	{
		return ObjectTools.Equals(this._package, other._package);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_package);
	}

	public void Apply(CreatePackageResponse other) {
			// Apply copies even a null package, clearing the one held here; this is what separates
			// it from ApplyNonNulls below.
			_package = other._package;
	}

	public void ApplyNonNulls(CreatePackageResponse other) {
		if(!object.Equals(other._package, default(Package)))
			_package = other._package;
	}

	protected virtual object MakeClone() {
		return new CreatePackageResponse(this);
	}

	public CreatePackageResponse Clone() {
		return (CreatePackageResponse)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class DeletePackageRequest : global::System.IEquatable<DeletePackageRequest>, global::System.ICloneable {
	private int _packageId;

	public DeletePackageRequest() {
	}


	public DeletePackageRequest(int packageId)
	{
	        _packageId = packageId;
	}

	public DeletePackageRequest(DeletePackageRequest toClone) {
		_packageId = ObjectTools.Clone(toClone._packageId);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public int PackageId {
		get { return _packageId; }
		set { _packageId = value; }
	}

	public override bool Equals(object obj)
	{
	        DeletePackageRequest toCompare = (obj as DeletePackageRequest);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(DeletePackageRequest other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(DeletePackageRequest other)
	{
		return ObjectTools.Equals(this._packageId, other._packageId);
	}

	public override int GetHashCode() {
		// Equal ids give equal hashes, matching IsEquals, which compares the id alone.
		return ObjectTools.GetHashCode(_packageId);
	}

	public void Apply(DeletePackageRequest other) {
			_packageId = other._packageId;
	}

	/// <summary>
	/// No field can be null, so this does exactly what Apply does and always copies the id.
	/// </summary>
	public void ApplyNonNulls(DeletePackageRequest other) {
			_packageId = other._packageId;
	}

	protected virtual object MakeClone() {
		return new DeletePackageRequest(this);
	}

	public DeletePackageRequest Clone() {
		return (DeletePackageRequest)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class DeletePackageResponse : global::System.IEquatable<DeletePackageResponse>, global::System.ICloneable {
	private bool _success;

	public DeletePackageResponse() {
	}


	public DeletePackageResponse(bool success)
	{
	        _success = success;
	}

	public DeletePackageResponse(DeletePackageResponse toClone) {
		_success = ObjectTools.Clone(toClone._success);
	}

	[System.Runtime.Serialization.DataMemberAttribute()]
	public bool Success {
		get { return _success; }
		set { _success = value; }
	}

	public override bool Equals(object obj)
	{
	        DeletePackageResponse toCompare = (obj as DeletePackageResponse);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(DeletePackageResponse other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(DeletePackageResponse other)
	{
		return ObjectTools.Equals(this._success, other._success);
	}

	public override int GetHashCode() {
		return ObjectTools.GetHashCode(_success);
	}

	public void Apply(DeletePackageResponse other) {
			_success = other._success;
	}

	public void ApplyNonNulls(DeletePackageResponse other) {
			// As with DeletePackageRequest, a bool cannot be null, so this always overwrites;
			// applying a default-constructed response sets Success to false.
			_success = other._success;
	}

	protected virtual object MakeClone() {
		return new DeletePackageResponse(this);
	}

	public DeletePackageResponse Clone() {
		return (DeletePackageResponse)MakeClone();
	}

	object global::System.ICloneable.Clone() {
		return MakeClone();
	}

	}

}
