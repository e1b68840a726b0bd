/*
 * Response contract for a database schema update that carries one Protocol from
 * update.Lib.Contracts and is serialized over WCF. Equality, hashing and copying all defer to
 * ObjectTools for that field. Apply and ApplyNonNulls merge the protocol from another response,
 * and only ApplyNonNulls keeps the current one when the source's is null.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class DatabaseSchemaUpdateResponse : System.IEquatable<DatabaseSchemaUpdateResponse>, System.ICloneable {

		public DatabaseSchemaUpdateResponse() {}

		/// <summary>
		/// The protocol reference is stored as given; null is accepted.
		/// </summary>
		public DatabaseSchemaUpdateResponse(update.Lib.Contracts.Protocol protocol)  {
			_protocol=protocol;
		}

		public DatabaseSchemaUpdateResponse(DatabaseSchemaUpdateResponse toClone)  {
			// Goes through ObjectTools.Clone, whereas Apply assigns the reference directly.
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
		public bool Equals(DatabaseSchemaUpdateResponse other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Assumes other is not null; whether two protocols match is decided by ObjectTools.Equals.
		/// </summary>
		protected bool IsEquals(DatabaseSchemaUpdateResponse other) {
			return
			    ObjectTools.Equals(_protocol, other._protocol);
		}

		public override bool Equals(object obj) {
			DatabaseSchemaUpdateResponse other = obj as DatabaseSchemaUpdateResponse;
			return other != null && IsEquals(other);
		}

		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_protocol);
		}
		#endregion

		#region IApplyable Members
		/// <summary>
		/// Afterwards both responses hold the same Protocol reference, and a null source protocol
		/// clears this one.
		/// </summary>
		public void Apply(DatabaseSchemaUpdateResponse other) {
			_protocol = other._protocol;
		}

		/// <summary>
		/// Apart from keeping the current Protocol when the source's is null, this does the same as
		/// Apply.
		/// </summary>
		public void ApplyNonNulls(DatabaseSchemaUpdateResponse other) {
			if (!object.Equals(other._protocol, null)) _protocol = other._protocol;
		}
		#endregion

		#region ICloneable Members

		protected virtual object MakeClone()
		{
			return new DatabaseSchemaUpdateResponse(this);
		}

		public DatabaseSchemaUpdateResponse Clone()
		{
			return (DatabaseSchemaUpdateResponse)MakeClone();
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
