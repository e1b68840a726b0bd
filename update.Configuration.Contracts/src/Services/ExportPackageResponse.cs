/*
 * Response type for a package export that adds no data of its own: the xml and Protocol values
 * belong to ExportTemplateResponse, which every constructor and both Apply methods delegate to. It
 * keeps its own type identity for equality, hashing and cloning, so any call through the virtual
 * MakeClone produces an ExportPackageResponse.
 */
namespace update.Configuration.Contracts.Services {
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using update.Lib.Contracts;

[System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.update.com/update.eight/data")]
[global::System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
public class ExportPackageResponse : ExportTemplateResponse, global::System.IEquatable<ExportPackageResponse> {
	public ExportPackageResponse() {
	}


	public ExportPackageResponse(string xml, Protocol protocol) :
			base(xml, protocol)
	{
	}

	public ExportPackageResponse(ExportPackageResponse toClone) : base(toClone)
	{
	}

	public override bool Equals(object obj)
	{
	        ExportPackageResponse toCompare = (obj as ExportPackageResponse);
	        return toCompare != null && this.IsEquals(toCompare);
	}

	public bool Equals(ExportPackageResponse other)
	{
	        return this.Equals((object) other);
	}

	protected bool IsEquals(ExportPackageResponse other)
	{
		return base.IsEquals(other);
	}

	public override int GetHashCode() {
		// Adding this type's own hash shifts the value away from the base hash of a base-typed
		// instance holding the same data.
		return base.GetHashCode() + typeof(ExportPackageResponse).GetHashCode();
	}

	public new void Apply(ExportPackageResponse other) {
		base.Apply(other);
	}

	public new void ApplyNonNulls(ExportPackageResponse other) {
		base.ApplyNonNulls(other);
	}

	protected override object MakeClone() {
		return new ExportPackageResponse(this);
	}

	public new ExportPackageResponse Clone() {
		return (ExportPackageResponse)MakeClone();
	}

	}

}
