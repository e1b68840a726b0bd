using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class FindTemplateItemResponse : System.IEquatable<FindTemplateItemResponse>, System.ICloneable
	{
		private string _templateXml;

		private bool _moreResultsExist;

		private long _lastId;

		private long _lastExtId;

		public FindTemplateItemResponse()
		{
		}

		public FindTemplateItemResponse(string templateXml, bool moreResultsExist, long lastId, long lastExtId)
		{
			_templateXml = templateXml;
			_moreResultsExist = moreResultsExist;
			_lastId = lastId;
			_lastExtId = lastExtId;
		}

		public FindTemplateItemResponse(FindTemplateItemResponse toClone)
		{
			_templateXml = ObjectTools.Clone(toClone._templateXml);
			_moreResultsExist = ObjectTools.Clone(toClone._moreResultsExist);
			_lastId = ObjectTools.Clone(toClone._lastId);
			_lastExtId = ObjectTools.Clone(toClone._lastExtId);
		}

		[DataMember]
		public string TemplateXml
		{
			get { return _templateXml; }
			set { _templateXml = value; }
		}

		[DataMember]
		public bool MoreResultsExist
		{
			get { return _moreResultsExist; }
			set { _moreResultsExist = value; }
		}

		[DataMember]
		public long LastId
		{
			get { return _lastId; }
			set { _lastId = value; }
		}

		[DataMember]
		public long LastExtId
		{
			get { return _lastExtId; }
			set { _lastExtId = value; }
		}

		public bool Equals(FindTemplateItemResponse other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(FindTemplateItemResponse other)
		{
			return ObjectTools.Equals(_templateXml, other._templateXml) && ObjectTools.Equals(_moreResultsExist, other._moreResultsExist) && ObjectTools.Equals(_lastId, other._lastId) && ObjectTools.Equals(_lastExtId, other._lastExtId);
		}

		public override bool Equals(object obj)
		{
			FindTemplateItemResponse h = obj as FindTemplateItemResponse;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_templateXml);
			result += ObjectTools.GetHashCode(_moreResultsExist);
			result += ObjectTools.GetHashCode(_lastId);
			result += ObjectTools.GetHashCode(_lastExtId);
			return result;
		}

		public void Apply(FindTemplateItemResponse other)
		{
			_templateXml = other._templateXml;
			_moreResultsExist = other._moreResultsExist;
			_lastId = other._lastId;
			_lastExtId = other._lastExtId;
		}

		public void ApplyNonNulls(FindTemplateItemResponse other)
		{
			if (!object.Equals(other._templateXml, null))
				_templateXml = other._templateXml;
			_moreResultsExist = other._moreResultsExist;
			_lastId = other._lastId;
			_lastExtId = other._lastExtId;
		}

		protected virtual object MakeClone()
		{
			return new FindTemplateItemResponse(this);
		}

		public FindTemplateItemResponse Clone()
		{
			return (FindTemplateItemResponse)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
