/*
 * Response type for a package import that declares no members of its own and passes the Protocol
 * value and copies to ImportTemplateResponse. Equals accepts only ImportPackageResponse instances
 * before deferring to the base comparison, and the hash adds this type's hash to the base one. The
 * new Apply, ApplyNonNulls and Clone hide the base versions with typed signatures, and MakeClone
 * is overridden so virtual cloning produces this type.
 */
namespace update.Configuration.Contracts.Services {
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class ImportPackageResponse : ImportTemplateResponse, global::System.IEquatable<ImportPackageResponse> {
	public ImportPackageResponse() {
	}


	public ImportPackageResponse(Protocol protocol) :
			base(protocol)
	{
	}

	public ImportPackageResponse(ImportPackageResponse toClone) : base(toClone)
	{
	}

	public override bool Equals(object obj)
	{
	        ImportPackageResponse toCompare = (obj as ImportPackageResponse);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(ImportPackageResponse other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(ImportPackageResponse other)
	{
		return base.IsEquals(other);
	}

	public override int GetHashCode() {
		return base.GetHashCode() + typeof(ImportPackageResponse).GetHashCode();
	}

	public new void Apply(ImportPackageResponse other) {
		base.Apply(other);
	}

	public new void ApplyNonNulls(ImportPackageResponse other) {
		base.ApplyNonNulls(other);
	}

	protected override object MakeClone() {
		return new ImportPackageResponse(this);
	}

	public new ImportPackageResponse Clone() {
		return (ImportPackageResponse)MakeClone();
	}

	}

}
