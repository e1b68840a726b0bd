using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class ExportedFile : System.IEquatable<ExportedFile>, System.ICloneable
	{
		private string _filePath;

		private bool _deleteAfterExport = true;

		public ExportedFile()
		{
		}

		public ExportedFile(string filePath, bool deleteAfterExport)
		{
			_filePath = filePath;
			_deleteAfterExport = deleteAfterExport;
		}

		public ExportedFile(ExportedFile toClone)
		{
			_filePath = ObjectTools.Clone(toClone._filePath);
			_deleteAfterExport = ObjectTools.Clone(toClone._deleteAfterExport);
		}

		[DataMember]
		public string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		[DataMember]
		public bool DeleteAfterExport
		{
			get { return _deleteAfterExport; }
			set { _deleteAfterExport = value; }
		}

		public bool Equals(ExportedFile other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(ExportedFile other)
		{
			return ObjectTools.Equals(_filePath, other._filePath) && ObjectTools.Equals(_deleteAfterExport, other._deleteAfterExport);
		}

		public override bool Equals(object obj)
		{
			ExportedFile h = obj as ExportedFile;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_filePath);
			result += ObjectTools.GetHashCode(_deleteAfterExport);
			return result;
		}

		public void Apply(ExportedFile other)
		{
			_filePath = other._filePath;
			_deleteAfterExport = other._deleteAfterExport;
		}

		public void ApplyNonNulls(ExportedFile other)
		{
			if (!object.Equals(other._filePath, null))
				_filePath = other._filePath;
			_deleteAfterExport = other._deleteAfterExport;
		}

		protected virtual object MakeClone()
		{
			return new ExportedFile(this);
		}

		public ExportedFile Clone()
		{
			return (ExportedFile)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
