using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class SaveTemplateItemRequest : System.IEquatable<SaveTemplateItemRequest>, System.ICloneable
	{
		private string _templateItemOriginalURI;

		private string _templateItemNewName;

		private string _templateItemXml;

		public SaveTemplateItemRequest()
		{
		}

		public SaveTemplateItemRequest(string templateItemOriginalURI, string templateItemNewName, string templateItemXml)
		{
			_templateItemOriginalURI = templateItemOriginalURI;
			_templateItemNewName = templateItemNewName;
			_templateItemXml = templateItemXml;
		}

		public SaveTemplateItemRequest(SaveTemplateItemRequest toClone)
		{
			_templateItemOriginalURI = ObjectTools.Clone(toClone._templateItemOriginalURI);
			_templateItemNewName = ObjectTools.Clone(toClone._templateItemNewName);
			_templateItemXml = ObjectTools.Clone(toClone._templateItemXml);
		}

		[DataMember]
		public string TemplateItemOriginalURI
		{
			get { return _templateItemOriginalURI; }
			set { _templateItemOriginalURI = value; }
		}

		[DataMember]
		public string TemplateItemNewName
		{
			get { return _templateItemNewName; }
			set { _templateItemNewName = value; }
		}

		[DataMember]
		public string TemplateItemXml
		{
			get { return _templateItemXml; }
			set { _templateItemXml = value; }
		}

		public bool Equals(SaveTemplateItemRequest other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(SaveTemplateItemRequest other)
		{
			return ObjectTools.Equals(_templateItemOriginalURI, other._templateItemOriginalURI) && ObjectTools.Equals(_templateItemNewName, other._templateItemNewName) && ObjectTools.Equals(_templateItemXml, other._templateItemXml);
		}

		public override bool Equals(object obj)
		{
			SaveTemplateItemRequest h = obj as SaveTemplateItemRequest;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_templateItemOriginalURI);
			result += ObjectTools.GetHashCode(_templateItemNewName);
			result += ObjectTools.GetHashCode(_templateItemXml);
			return result;
		}

		public void Apply(SaveTemplateItemRequest other)
		{
			_templateItemOriginalURI = other._templateItemOriginalURI;
			_templateItemNewName = other._templateItemNewName;
			_templateItemXml = other._templateItemXml;
		}

		public void ApplyNonNulls(SaveTemplateItemRequest other)
		{
			if (!object.Equals(other._templateItemOriginalURI, null))
				_templateItemOriginalURI = other._templateItemOriginalURI;
			if (!object.Equals(other._templateItemNewName, null))
				_templateItemNewName = other._templateItemNewName;
			if (!object.Equals(other._templateItemXml, null))
				_templateItemXml = other._templateItemXml;
		}

		protected virtual object MakeClone()
		{
			return new SaveTemplateItemRequest(this);
		}

		public SaveTemplateItemRequest Clone()
		{
			return (SaveTemplateItemRequest)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
