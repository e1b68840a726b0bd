/*
 * Request contract for a database schema update whose only content is the OnlyTMPTables flag,
 * serialized over WCF. Construction, equality, hashing, merging and cloning all come down to
 * copying or comparing that single bool through plain assignment or ObjectTools.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class DatabaseSchemaUpdateRequest : System.IEquatable<DatabaseSchemaUpdateRequest>, System.ICloneable {

		/// <summary>
		/// OnlyTMPTables starts false.
		/// </summary>
		public DatabaseSchemaUpdateRequest() {}

		public DatabaseSchemaUpdateRequest(bool onlyTMPTables)  {
			_onlyTMPTables=onlyTMPTables;
		}

		public DatabaseSchemaUpdateRequest(DatabaseSchemaUpdateRequest toClone)  {
			_onlyTMPTables=ObjectTools.Clone(toClone._onlyTMPTables);
		}

		bool _onlyTMPTables;
		[DataMember]
		public bool OnlyTMPTables {
			get {
				return _onlyTMPTables;
			}
			set {
				_onlyTMPTables = value;
			}
		}

		#region IEquatable Members
		public bool Equals(DatabaseSchemaUpdateRequest other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Compares the single flag through ObjectTools; other must not be null, which
		/// Equals(object) guarantees before calling this.
		/// </summary>
		protected bool IsEquals(DatabaseSchemaUpdateRequest other) {
			return
			    ObjectTools.Equals(_onlyTMPTables, other._onlyTMPTables);
		}

		public override bool Equals(object obj) {
			DatabaseSchemaUpdateRequest other = obj as DatabaseSchemaUpdateRequest;
			return other != null && IsEquals(other);
		}

		/// <summary>
		/// Hashes only the one flag that IsEquals compares.
		/// </summary>
		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_onlyTMPTables);
		}
		#endregion

		#region IApplyable Members
		public void Apply(DatabaseSchemaUpdateRequest other) {
			_onlyTMPTables = other._onlyTMPTables;
		}

		/// <summary>
		/// Same as Apply, because a bool cannot be null and so nothing is skipped. A null other
		/// throws NullReferenceException.
		/// </summary>
		public void ApplyNonNulls(DatabaseSchemaUpdateRequest other) {
			_onlyTMPTables = other._onlyTMPTables;
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Virtual so a derived request can clone as its own type; Clone casts the result back to
		/// this type.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new DatabaseSchemaUpdateRequest(this);
		}

		public DatabaseSchemaUpdateRequest Clone()
		{
			return (DatabaseSchemaUpdateRequest)MakeClone();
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
