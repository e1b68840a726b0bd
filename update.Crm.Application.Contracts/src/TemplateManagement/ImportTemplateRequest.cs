using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
	[DataContract(Namespace = "http://schema.vendor.example/eight/data")]
	[GeneratedCode("xsd.codegenerator.wcf", "8.0")]
	public class ImportTemplateRequest : System.IEquatable<ImportTemplateRequest>, System.ICloneable
	{
		private string _filename;

		private bool _importOnlyFormat;

		private bool _simulate;

		public ImportTemplateRequest()
		{
		}

		public ImportTemplateRequest(string filename, bool importOnlyFormat, bool simulate)
		{
			_filename = filename;
			_importOnlyFormat = importOnlyFormat;
			_simulate = simulate;
		}

		public ImportTemplateRequest(ImportTemplateRequest toClone)
		{
			_filename = ObjectTools.Clone(toClone._filename);
			_importOnlyFormat = ObjectTools.Clone(toClone._importOnlyFormat);
			_simulate = ObjectTools.Clone(toClone._simulate);
		}

		[DataMember]
		public string Filename
		{
			get { return _filename; }
			set { _filename = value; }
		}

		[DataMember]
		public bool ImportOnlyFormat
		{
			get { return _importOnlyFormat; }
			set { _importOnlyFormat = value; }
		}

		[DataMember]
		public bool Simulate
		{
			get { return _simulate; }
			set { _simulate = value; }
		}

		public bool Equals(ImportTemplateRequest other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(ImportTemplateRequest other)
		{
			return ObjectTools.Equals(_filename, other._filename) && ObjectTools.Equals(_importOnlyFormat, other._importOnlyFormat) && ObjectTools.Equals(_simulate, other._simulate);
		}

		public override bool Equals(object obj)
		{
			ImportTemplateRequest h = obj as ImportTemplateRequest;
			return h != null && IsEquals(h);
		}

		public override int GetHashCode()
		{
			int result = 0;
			result += ObjectTools.GetHashCode(_filename);
			result += ObjectTools.GetHashCode(_importOnlyFormat);
			result += ObjectTools.GetHashCode(_simulate);
			return result;
		}

		public void Apply(ImportTemplateRequest other)
		{
			_filename = other._filename;
			_importOnlyFormat = other._importOnlyFormat;
			_simulate = other._simulate;
		}

		public void ApplyNonNulls(ImportTemplateRequest other)
		{
			if (!object.Equals(other._filename, null))
				_filename = other._filename;
			_importOnlyFormat = other._importOnlyFormat;
			_simulate = other._simulate;
		}

		protected virtual object MakeClone()
		{
			return new ImportTemplateRequest(this);
		}

		public ImportTemplateRequest Clone()
		{
			return (ImportTemplateRequest)MakeClone();
		}

		object System.ICloneable.Clone()
		{
			return MakeClone();
		}
	}

}
