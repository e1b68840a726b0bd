/*
 * Request contract for importing a template, carrying the template as an XML string plus two flags
 * about temp tables and invalid text references, serialized over WCF. The copy constructor and
 * Clone duplicate it through ObjectTools. Apply copies all three fields, while ApplyNonNulls keeps
 * the current Xml when the source's is null. Equality and hashing cover all three fields.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class ImportTemplateRequest : System.IEquatable<ImportTemplateRequest>, System.ICloneable {

		public ImportTemplateRequest() {}

		/// <summary>
		/// The XML string is stored as given; it is neither parsed nor checked here, so null or
		/// malformed text is accepted.
		/// </summary>
		public ImportTemplateRequest(string xml, bool keepTempTables, bool deleteInvalidTextReferences)  {
			_xml=xml;
			_keepTempTables=keepTempTables;
			_deleteInvalidTextReferences=deleteInvalidTextReferences;
		}

		public ImportTemplateRequest(ImportTemplateRequest toClone)  {
			// A null toClone throws NullReferenceException here.
			_xml=ObjectTools.Clone(toClone._xml);
			_keepTempTables=ObjectTools.Clone(toClone._keepTempTables);
			_deleteInvalidTextReferences=ObjectTools.Clone(toClone._deleteInvalidTextReferences);
		}

		string _xml;
		[DataMember]
		public string Xml {
			get {
				return _xml;
			}
			set {
				_xml = value;
			}
		}

		bool _keepTempTables;
		[DataMember]
		public bool KeepTempTables {
			get {
				return _keepTempTables;
			}
			set {
				_keepTempTables = value;
			}
		}

		bool _deleteInvalidTextReferences;
		[DataMember]
		public bool DeleteInvalidTextReferences {
			get {
				return _deleteInvalidTextReferences;
			}
			set {
				_deleteInvalidTextReferences = value;
			}
		}

		#region IEquatable Members
		public bool Equals(ImportTemplateRequest other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Compares Xml first. Other must not be null, which both Equals overloads ensure.
		/// </summary>
		protected bool IsEquals(ImportTemplateRequest other) {
			return
			    ObjectTools.Equals(_xml, other._xml) &&
			    ObjectTools.Equals(_keepTempTables, other._keepTempTables) &&
			    ObjectTools.Equals(_deleteInvalidTextReferences, other._deleteInvalidTextReferences);
		}

		public override bool Equals(object obj) {
			ImportTemplateRequest other = obj as ImportTemplateRequest;
			return other != null && IsEquals(other);
		}

		/// <summary>
		/// Adds the hashes of the three fields IsEquals compares, so equal requests hash alike.
		/// </summary>
		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_xml) +
			    ObjectTools.GetHashCode(_keepTempTables) +
			    ObjectTools.GetHashCode(_deleteInvalidTextReferences);
		}
		#endregion

		#region IApplyable Members
		public void Apply(ImportTemplateRequest other) {
			_xml = other._xml;
			_keepTempTables = other._keepTempTables;
			_deleteInvalidTextReferences = other._deleteInvalidTextReferences;
		}

		/// <summary>
		/// Only Xml can be null, so only Xml is guarded. Example: if this request holds an XML text
		/// and other's Xml is null, the text stays, while a KeepTempTables of false in other still
		/// overwrites true here.
		/// </summary>
		public void ApplyNonNulls(ImportTemplateRequest other) {
			if (!object.Equals(other._xml, null)) _xml = other._xml;
			_keepTempTables = other._keepTempTables;
			_deleteInvalidTextReferences = other._deleteInvalidTextReferences;
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Virtual so a derived request can clone as its own type, and Clone's cast still succeeds.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new ImportTemplateRequest(this);
		}

		public ImportTemplateRequest Clone()
		{
			return (ImportTemplateRequest)MakeClone();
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
