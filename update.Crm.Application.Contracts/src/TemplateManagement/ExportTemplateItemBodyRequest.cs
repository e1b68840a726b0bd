using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class ExportTemplateItemBodyRequest : System.IEquatable<ExportTemplateItemBodyRequest>, System.ICloneable
	{
		private string _templateItemURI;

		private string _exportDirectoryPath;

		private string _templateName;

		public ExportTemplateItemBodyRequest()
		{
		}

		public ExportTemplateItemBodyRequest(string templateItemURI, string exportDirectoryPath, string templateName)
		{
			_templateItemURI = templateItemURI;
			_exportDirectoryPath = exportDirectoryPath;
			_templateName = templateName;
		}

		public ExportTemplateItemBodyRequest(ExportTemplateItemBodyRequest toClone)
		{
			_templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
			_exportDirectoryPath = ObjectTools.Clone(toClone._exportDirectoryPath);
			_templateName = ObjectTools.Clone(toClone._templateName);
		}

		[DataMember]
		public string TemplateItemURI
		{
			get { return _templateItemURI; }
			set { _templateItemURI = value; }
		}

		[DataMember]
		public string ExportDirectoryPath
		{
			get { return _exportDirectoryPath; }
			set { _exportDirectoryPath = value; }
		}

		[DataMember]
		public string TemplateName
		{
			get { return _templateName; }
			set { _templateName = value; }
		}

		public bool Equals(ExportTemplateItemBodyRequest other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(ExportTemplateItemBodyRequest other)
		{
			return ObjectTools.Equals(_templateItemURI, other._templateItemURI) && ObjectTools.Equals(_exportDirectoryPath, other._exportDirectoryPath) && ObjectTools.Equals(_templateName, other._templateName);
		}

		public override bool Equals(object obj)
		{
			ExportTemplateItemBodyRequest h = obj as ExportTemplateItemBodyRequest;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_templateItemURI);
			result += ObjectTools.GetHashCode(_exportDirectoryPath);
			result += ObjectTools.GetHashCode(_templateName);
			return result;
		}

		public void Apply(ExportTemplateItemBodyRequest other)
		{
			_templateItemURI = other._templateItemURI;
			_exportDirectoryPath = other._exportDirectoryPath;
			_templateName = other._templateName;
		}

		public void ApplyNonNulls(ExportTemplateItemBodyRequest other)
		{
			if (!object.Equals(other._templateItemURI, null))
				_templateItemURI = other._templateItemURI;
			if (!object.Equals(other._exportDirectoryPath, null))
				_exportDirectoryPath = other._exportDirectoryPath;
			if (!object.Equals(other._templateName, null))
				_templateName = other._templateName;
		}

		protected virtual object MakeClone()
		{
			return new ExportTemplateItemBodyRequest(this);
		}

		public ExportTemplateItemBodyRequest Clone()
		{
			return (ExportTemplateItemBodyRequest)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
