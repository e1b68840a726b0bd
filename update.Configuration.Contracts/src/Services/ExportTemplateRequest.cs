/*
 * Request contract for exporting a template, with an array of configuration URI strings, a
 * sub-configuration flag, a template name and a base flag, serialized over WCF. Instances are
 * built by constructor or copied through Clone. They are merged with Apply, which copies every
 * field, or with ApplyNonNulls, which skips a null array or name. Equality and hashing cover all
 * four fields, and the string array uses the ObjectTools overloads that take a function argument.
 */
using System.ServiceModel;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
	[DataContract(Namespace="http://schema.vendor.example/eight/data"), GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	public class ExportTemplateRequest : System.IEquatable<ExportTemplateRequest>, System.ICloneable {

		public ExportTemplateRequest() {}

		/// <summary>
		/// The array reference is kept as passed, so later changes the caller makes to its items
		/// show up in this request.
		/// </summary>
		public ExportTemplateRequest(string[] configurationUri, bool includeSubConfigurations, string templateName, bool isBase)  {
			_configurationUri=configurationUri;
			_includeSubConfigurations=includeSubConfigurations;
			_templateName=templateName;
			_isBase=isBase;
		}

		public ExportTemplateRequest(ExportTemplateRequest toClone)  {
			// The array uses the overload that also receives ObjectTools.Clone; the other three
			// fields use the one-argument form.
			_configurationUri=ObjectTools.Clone(toClone._configurationUri, ObjectTools.Clone);
			_includeSubConfigurations=ObjectTools.Clone(toClone._includeSubConfigurations);
			_templateName=ObjectTools.Clone(toClone._templateName);
			_isBase=ObjectTools.Clone(toClone._isBase);
		}

		string[] _configurationUri;
		[DataMember]
		public string[] ConfigurationUri {
			get {
				return _configurationUri;
			}
			set {
				_configurationUri = value;
			}
		}

		bool _includeSubConfigurations;
		[DataMember]
		public bool IncludeSubConfigurations {
			get {
				return _includeSubConfigurations;
			}
			set {
				_includeSubConfigurations = value;
			}
		}

		string _templateName;
		[DataMember]
		public string TemplateName {
			get {
				return _templateName;
			}
			set {
				_templateName = value;
			}
		}

		bool _isBase;
		[DataMember]
		public bool IsBase {
			get {
				return _isBase;
			}
			set {
				_isBase = value;
			}
		}

		#region IEquatable Members
		public bool Equals(ExportTemplateRequest other) {
			return this.Equals((object)other);
		}

		/// <summary>
		/// Assumes other is not null. The array is checked first, and the check stops at the first
		/// field that differs.
		/// </summary>
		protected bool IsEquals(ExportTemplateRequest other) {
			return
			    ObjectTools.Equals(_configurationUri, other._configurationUri, ObjectTools.Equals) &&
			    ObjectTools.Equals(_includeSubConfigurations, other._includeSubConfigurations) &&
			    ObjectTools.Equals(_templateName, other._templateName) &&
			    ObjectTools.Equals(_isBase, other._isBase);
		}

		public override bool Equals(object obj) {
			ExportTemplateRequest other = obj as ExportTemplateRequest;
			return other != null && IsEquals(other);
		}

		/// <summary>
		/// Sums the four field hashes. A field added to IsEquals must be added here too, so that
		/// equal requests hash alike.
		/// </summary>
		public override int GetHashCode() {
			return
			    ObjectTools.GetHashCode(_configurationUri, ObjectTools.GetHashCode) +
			    ObjectTools.GetHashCode(_includeSubConfigurations) +
			    ObjectTools.GetHashCode(_templateName) +
			    ObjectTools.GetHashCode(_isBase);
		}
		#endregion

		#region IApplyable Members
		/// <summary>
		/// Shares the array reference with other instead of copying it, and also copies null values
		/// over.
		/// </summary>
		public void Apply(ExportTemplateRequest other) {
			_configurationUri = other._configurationUri;
			_includeSubConfigurations = other._includeSubConfigurations;
			_templateName = other._templateName;
			_isBase = other._isBase;
		}

		/// <summary>
		/// Only the array and the template name can be null, so only they are guarded. Example:
		/// with TemplateName "T" here and null in other, TemplateName stays "T", while IsBase false
		/// in other still overwrites true here.
		/// </summary>
		public void ApplyNonNulls(ExportTemplateRequest other) {
			if (!object.Equals(other._configurationUri, null)) _configurationUri = other._configurationUri;
			_includeSubConfigurations = other._includeSubConfigurations;
			if (!object.Equals(other._templateName, null)) _templateName = other._templateName;
			_isBase = other._isBase;
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Virtual hook for derived classes; Clone casts its result to ExportTemplateRequest, so an
		/// override must return that type or a subtype.
		/// </summary>
		protected virtual object MakeClone()
		{
			return new ExportTemplateRequest(this);
		}

		public ExportTemplateRequest Clone()
		{
			return (ExportTemplateRequest)MakeClone();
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
