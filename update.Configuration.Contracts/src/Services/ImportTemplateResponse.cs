/*
 * Response contract for a template import that carries one Protocol and is serialized over WCF. It
 * follows the same equality, hashing, merge and clone pattern as DatabaseSchemaUpdateResponse, all
 * going through ObjectTools or direct assignment of that single field.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	/// <summary>
	/// KnownType and ServiceKnownType let the serializer accept an ImportPackageResponse wherever
	/// this type is declared, so that type has to be serializable as a data contract.
	/// </summary>
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), ServiceKnownType(typeof(ImportPackageResponse)), KnownType(typeof(ImportPackageResponse)), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class ImportTemplateResponse : System.IEquatable<ImportTemplateResponse>, System.ICloneable {

		public ImportTemplateResponse() {}

		/// <summary>
		/// The protocol is stored as given; null is accepted.
		/// </summary>
		public ImportTemplateResponse(update.Lib.Contracts.Protocol protocol)  {
			_protocol=protocol;
		}

		public ImportTemplateResponse(ImportTemplateResponse toClone)  {
			_protocol=ObjectTools.Clone(toClone._protocol);
		}

		update.Lib.Contracts.Protocol _protocol;
		[DataMember]
		public update.Lib.Contracts.Protocol Protocol {
			get {
				return _protocol;
			}
			set {
				_protocol = value;
			}
		}

		#region IEquatable Members
		public bool Equals(ImportTemplateResponse other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Compares the one Protocol through ObjectTools. Other must not be null.
		/// </summary>
		protected bool IsEquals(ImportTemplateResponse other) {
			return
			    ObjectTools.Equals(_protocol, other._protocol);
		}

		public override bool Equals(object obj) {
			ImportTemplateResponse other = obj as ImportTemplateResponse;
			return other != null && IsEquals(other);
		}

		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_protocol);
		}
		#endregion

		#region IApplyable Members
		public void Apply(ImportTemplateResponse other) {
			_protocol = other._protocol;
		}

		/// <summary>
		/// Keeps the current Protocol when the source's is null, whereas Apply would clear it.
		/// </summary>
		public void ApplyNonNulls(ImportTemplateResponse other) {
			if (!object.Equals(other._protocol, null)) _protocol = other._protocol;
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Virtual hook: an override in a derived type changes what both Clone and ICloneable.Clone
		/// return.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new ImportTemplateResponse(this);
		}

		public ImportTemplateResponse Clone()
		{
			return (ImportTemplateResponse)MakeClone();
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
