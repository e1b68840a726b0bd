using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class GetReferencedItemsRequest : System.IEquatable<GetReferencedItemsRequest>, System.ICloneable
	{
		private string _templateItemURI;

		private BodyRichness _bodyRichness;

		private bool _addDependend;

		private bool _useBaseIds;

		private FieldFilterRequest _filter;

		public GetReferencedItemsRequest()
		{
		}

		public GetReferencedItemsRequest(string templateItemURI, BodyRichness bodyRichness, bool addDependend, bool useBaseIds, FieldFilterRequest filter)
		{
			_templateItemURI = templateItemURI;
			_bodyRichness = bodyRichness;
			_addDependend = addDependend;
			_useBaseIds = useBaseIds;
			_filter = filter;
		}

		public GetReferencedItemsRequest(GetReferencedItemsRequest toClone)
		{
			_templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
			_bodyRichness = ObjectTools.Clone(toClone._bodyRichness);
			_addDependend = ObjectTools.Clone(toClone._addDependend);
			_useBaseIds = ObjectTools.Clone(toClone._useBaseIds);
			_filter = ObjectTools.Clone(toClone._filter);
		}

		[DataMember]
		public string TemplateItemURI
		{
			get { return _templateItemURI; }
			set { _templateItemURI = value; }
		}

		[DataMember]
		public BodyRichness BodyRichness
		{
			get { return _bodyRichness; }
			set { _bodyRichness = value; }
		}

		[DataMember]
		public bool AddDependend
		{
			get { return _addDependend; }
			set { _addDependend = value; }
		}

		[DataMember]
		public bool UseBaseIds
		{
			get { return _useBaseIds; }
			set { _useBaseIds = value; }
		}

		[DataMember]
		public FieldFilterRequest Filter
		{
			get { return _filter; }
			set { _filter = value; }
		}

		public bool Equals(GetReferencedItemsRequest other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(GetReferencedItemsRequest other)
		{
			return ObjectTools.Equals(_templateItemURI, other._templateItemURI) && ObjectTools.Equals(_bodyRichness, other._bodyRichness) && ObjectTools.Equals(_addDependend, other._addDependend) && ObjectTools.Equals(_useBaseIds, other._useBaseIds) && ObjectTools.Equals(_filter, other._filter);
		}

		public override bool Equals(object obj)
		{
			GetReferencedItemsRequest h = obj as GetReferencedItemsRequest;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_templateItemURI);
			result += ObjectTools.GetHashCode(_bodyRichness);
			result += ObjectTools.GetHashCode(_addDependend);
			result += ObjectTools.GetHashCode(_useBaseIds);
			result += ObjectTools.GetHashCode(_filter);
			return result;
		}

		public void Apply(GetReferencedItemsRequest other)
		{
			_templateItemURI = other._templateItemURI;
			_bodyRichness = other._bodyRichness;
			_addDependend = other._addDependend;
			_useBaseIds = other._useBaseIds;
			_filter = other._filter;
		}

		public void ApplyNonNulls(GetReferencedItemsRequest other)
		{
			if (!object.Equals(other._templateItemURI, null))
				_templateItemURI = other._templateItemURI;
			if (!object.Equals(other._bodyRichness, null))
				_bodyRichness = other._bodyRichness;
			_addDependend = other._addDependend;
			_useBaseIds = other._useBaseIds;
			if (!object.Equals(other._filter, null))
				_filter = other._filter;
		}

		protected virtual object MakeClone()
		{
			return new GetReferencedItemsRequest(this);
		}

		public GetReferencedItemsRequest Clone()
		{
			return (GetReferencedItemsRequest)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
