using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class GetReferencedItemsResponse : System.IEquatable<GetReferencedItemsResponse>, System.ICloneable
	{
		private string _templateItemURI;

		private string _templateItemsXml;

		public GetReferencedItemsResponse()
		{
		}

		public GetReferencedItemsResponse(string templateItemURI, string templateItemsXml)
		{
			_templateItemURI = templateItemURI;
			_templateItemsXml = templateItemsXml;
		}

		public GetReferencedItemsResponse(GetReferencedItemsResponse toClone)
		{
			_templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
			_templateItemsXml = ObjectTools.Clone(toClone._templateItemsXml);
		}

		[DataMember]
		public string TemplateItemURI
		{
			get { return _templateItemURI; }
			set { _templateItemURI = value; }
		}

		[DataMember]
		public string TemplateItemsXml
		{
			get { return _templateItemsXml; }
			set { _templateItemsXml = value; }
		}

		public bool Equals(GetReferencedItemsResponse other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(GetReferencedItemsResponse other)
		{
			return ObjectTools.Equals(_templateItemURI, other._templateItemURI) && ObjectTools.Equals(_templateItemsXml, other._templateItemsXml);
		}

		public override bool Equals(object obj)
		{
			GetReferencedItemsResponse h = obj as GetReferencedItemsResponse;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_templateItemURI);
			result += ObjectTools.GetHashCode(_templateItemsXml);
			return result;
		}

		public void Apply(GetReferencedItemsResponse other)
		{
			_templateItemURI = other._templateItemURI;
			_templateItemsXml = other._templateItemsXml;
		}

		public void ApplyNonNulls(GetReferencedItemsResponse other)
		{
			if (!object.Equals(other._templateItemURI, null))
				_templateItemURI = other._templateItemURI;
			if (!object.Equals(other._templateItemsXml, null))
				_templateItemsXml = other._templateItemsXml;
		}

		protected virtual object MakeClone()
		{
			return new GetReferencedItemsResponse(this);
		}

		public GetReferencedItemsResponse Clone()
		{
			return (GetReferencedItemsResponse)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
