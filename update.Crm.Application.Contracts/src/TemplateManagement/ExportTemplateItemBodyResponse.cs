using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class ExportTemplateItemBodyResponse : System.IEquatable<ExportTemplateItemBodyResponse>, System.ICloneable
	{
		private ExportedFile[] _exportedFiles;

		public ExportTemplateItemBodyResponse()
		{
		}

		public ExportTemplateItemBodyResponse(ExportedFile[] exportedFiles)
		{
			_exportedFiles = exportedFiles;
		}

		public ExportTemplateItemBodyResponse(ExportTemplateItemBodyResponse toClone)
		{
			_exportedFiles = ObjectTools.Clone(toClone._exportedFiles, ObjectTools.Clone<ExportedFile>);
		}

		[DataMember]
		public ExportedFile[] ExportedFiles
		{
			get { return _exportedFiles; }
			set { _exportedFiles = value; }
		}

		public bool Equals(ExportTemplateItemBodyResponse other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(ExportTemplateItemBodyResponse other)
		{
			return ObjectTools.Equals(_exportedFiles, other._exportedFiles, ObjectTools.Equals<ExportedFile>);
		}

		public override bool Equals(object obj)
		{
			ExportTemplateItemBodyResponse h = obj as ExportTemplateItemBodyResponse;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_exportedFiles, ObjectTools.GetHashCode<ExportedFile>);
			return result;
		}

		public void Apply(ExportTemplateItemBodyResponse other)
		{
			_exportedFiles = other._exportedFiles;
		}

		public void ApplyNonNulls(ExportTemplateItemBodyResponse other)
		{
			if (!object.Equals(other._exportedFiles, null))
				_exportedFiles = other._exportedFiles;
		}

		protected virtual object MakeClone()
		{
			return new ExportTemplateItemBodyResponse(this);
		}

		public ExportTemplateItemBodyResponse Clone()
		{
			return (ExportTemplateItemBodyResponse)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
