using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class SaveTemplateItemResponse : System.IEquatable<SaveTemplateItemResponse>, System.ICloneable
	{
		private TemplateItemStatus _responseStatus;

		private TemplateItemSaveStatus _saveStatus;

		private string _errorMessage;

		private string _templateItemNewURI;

		public SaveTemplateItemResponse()
		{
		}

		public SaveTemplateItemResponse(TemplateItemStatus responseStatus, TemplateItemSaveStatus saveStatus, string errorMessage, string templateItemNewURI)
		{
			_responseStatus = responseStatus;
			_saveStatus = saveStatus;
			_errorMessage = errorMessage;
			_templateItemNewURI = templateItemNewURI;
		}

		public SaveTemplateItemResponse(SaveTemplateItemResponse toClone)
		{
			_responseStatus = ObjectTools.Clone(toClone._responseStatus);
			_saveStatus = ObjectTools.Clone(toClone._saveStatus);
			_errorMessage = ObjectTools.Clone(toClone._errorMessage);
			_templateItemNewURI = ObjectTools.Clone(toClone._templateItemNewURI);
		}

		[DataMember]
		public TemplateItemStatus ResponseStatus
		{
			get { return _responseStatus; }
			set { _responseStatus = value; }
		}

		[DataMember]
		public TemplateItemSaveStatus SaveStatus
		{
			get { return _saveStatus; }
			set { _saveStatus = value; }
		}

		[DataMember]
		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}

		[DataMember]
		public string TemplateItemNewURI
		{
			get { return _templateItemNewURI; }
			set { _templateItemNewURI = value; }
		}

		public bool Equals(SaveTemplateItemResponse other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(SaveTemplateItemResponse other)
		{
			return ObjectTools.Equals(_responseStatus, other._responseStatus) && ObjectTools.Equals(_saveStatus, other._saveStatus) && ObjectTools.Equals(_errorMessage, other._errorMessage) && ObjectTools.Equals(_templateItemNewURI, other._templateItemNewURI);
		}

		public override bool Equals(object obj)
		{
			SaveTemplateItemResponse h = obj as SaveTemplateItemResponse;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_responseStatus);
			result += ObjectTools.GetHashCode(_saveStatus);
			result += ObjectTools.GetHashCode(_errorMessage);
			result += ObjectTools.GetHashCode(_templateItemNewURI);
			return result;
		}

		public void Apply(SaveTemplateItemResponse other)
		{
			_responseStatus = other._responseStatus;
			_saveStatus = other._saveStatus;
			_errorMessage = other._errorMessage;
			_templateItemNewURI = other._templateItemNewURI;
		}

		public void ApplyNonNulls(SaveTemplateItemResponse other)
		{
			if (!object.Equals(other._responseStatus, null))
				_responseStatus = other._responseStatus;
			if (!object.Equals(other._saveStatus, null))
				_saveStatus = other._saveStatus;
			if (!object.Equals(other._errorMessage, null))
				_errorMessage = other._errorMessage;
			if (!object.Equals(other._templateItemNewURI, null))
				_templateItemNewURI = other._templateItemNewURI;
		}

		protected virtual object MakeClone()
		{
			return new SaveTemplateItemResponse(this);
		}

		public SaveTemplateItemResponse Clone()
		{
			return (SaveTemplateItemResponse)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
