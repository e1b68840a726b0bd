using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.CodeDom.Compiler;
using System.ServiceModel;
using update.Lib.Contracts;
using update.Crm.Core.Contracts;

namespace update.Crm.WebServices.Application
{
	[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	[ExcludeFromCodeCoverage]
	[DataContract(Namespace = "http://schema.vendor.example/suite.eight/data")]
	public class GetVersionResponse: IEquatable<GetVersionResponse>, ICloneable
	{
		private string _version;
		private VerticalType _vertical;
		private int _stationNumber;
		private update.Lib.Contracts.LanguageUid _defaultLanguage;
		private ApplicationType _applicationType;
		private DatabaseType _crmDatabaseType;
		private DatabaseType _configurationDatabaseType;

		public GetVersionResponse()
		{
		}

		public GetVersionResponse(string version, VerticalType vertical, int stationNumber, update.Lib.Contracts.LanguageUid defaultLanguage, ApplicationType applicationType, DatabaseType crmDatabaseType, DatabaseType configurationDatabaseType)
		{
			_version = version;
			_vertical = vertical;
			_stationNumber = stationNumber;
			_defaultLanguage = defaultLanguage;
			_applicationType = applicationType;
			_crmDatabaseType = crmDatabaseType;
			_configurationDatabaseType = configurationDatabaseType;
		}

		public GetVersionResponse(GetVersionResponse toClone): this()
		{
			_version = ObjectTools.Clone(toClone._version);
			_vertical = ObjectTools.Clone(toClone._vertical);
			_stationNumber = ObjectTools.Clone(toClone._stationNumber);
			_defaultLanguage = ObjectTools.Clone(toClone._defaultLanguage);
			_applicationType = ObjectTools.Clone(toClone._applicationType);
			_crmDatabaseType = ObjectTools.Clone(toClone._crmDatabaseType);
			_configurationDatabaseType = ObjectTools.Clone(toClone._configurationDatabaseType);
		}

		[DataMember]
		public string Version
		{
			get { return _version; }
			set { _version = value; }
		}

		[DataMember]
		public VerticalType Vertical
		{
			get { return _vertical; }
			set { _vertical = value; }
		}

		[DataMember]
		public int StationNumber
		{
			get { return _stationNumber; }
			set { _stationNumber = value; }
		}

		[DataMember]
		public update.Lib.Contracts.LanguageUid DefaultLanguage
		{
			get { return _defaultLanguage; }
			set { _defaultLanguage = value; }
		}

		[DataMember]
		public ApplicationType ApplicationType
		{
			get { return _applicationType; }
			set { _applicationType = value; }
		}

		[DataMember]
		public DatabaseType CrmDatabaseType
		{
			get { return _crmDatabaseType; }
			set { _crmDatabaseType = value; }
		}

		[DataMember]
		public DatabaseType ConfigurationDatabaseType
		{
			get { return _configurationDatabaseType; }
			set { _configurationDatabaseType = value; }
		}

		public bool Equals(GetVersionResponse other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(GetVersionResponse other)
		{
			return
				ObjectTools.Equals(_version, other._version) &&
				ObjectTools.Equals(_vertical, other._vertical) &&
				ObjectTools.Equals(_stationNumber, other._stationNumber) &&
				ObjectTools.Equals(_defaultLanguage, other._defaultLanguage) &&
				ObjectTools.Equals(_applicationType, other._applicationType) &&
				ObjectTools.Equals(_crmDatabaseType, other._crmDatabaseType) &&
				ObjectTools.Equals(_configurationDatabaseType, other._configurationDatabaseType);
		}

		public override bool Equals(object obj)
		{
			var toCompare = obj as GetVersionResponse;
			return toCompare != null && IsEquals(toCompare);
		}

		public override int GetHashCode()
		{
			return
				ObjectTools.GetHashCode(_version) +
				ObjectTools.GetHashCode(_vertical) +
				ObjectTools.GetHashCode(_stationNumber) +
				ObjectTools.GetHashCode(_defaultLanguage) +
				ObjectTools.GetHashCode(_applicationType) +
				ObjectTools.GetHashCode(_crmDatabaseType) +
				ObjectTools.GetHashCode(_configurationDatabaseType);
		}

		public void Apply(GetVersionResponse other)
		{
			_version = other._version;
			_vertical = other._vertical;
			_stationNumber = other._stationNumber;
			_defaultLanguage = other._defaultLanguage;
			_applicationType = other._applicationType;
			_crmDatabaseType = other._crmDatabaseType;
			_configurationDatabaseType = other._configurationDatabaseType;
		}
		
		public void ApplyNonNulls(GetVersionResponse other)
		{
			if (!object.Equals(other._version, null)) _version = other._version;
			if (!object.Equals(other._vertical, null)) _vertical = other._vertical;
			_stationNumber = other._stationNumber;
			if (!object.Equals(other._defaultLanguage, null)) _defaultLanguage = other._defaultLanguage;
			if (!object.Equals(other._applicationType, null)) _applicationType = other._applicationType;
			if (!object.Equals(other._crmDatabaseType, null)) _crmDatabaseType = other._crmDatabaseType;
			if (!object.Equals(other._configurationDatabaseType, null)) _configurationDatabaseType = other._configurationDatabaseType;
		}

		protected virtual object MakeClone()
		{
			return new GetVersionResponse(this);
		}

		public GetVersionResponse Clone()
		{
			return (GetVersionResponse)MakeClone();
		}
		object ICloneable.Clone()
		{
			return MakeClone();
		}
	}

	[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
	[ExcludeFromCodeCoverage]
	[DataContract(Namespace = "http://schema.vendor.example/suite.eight/data")]
	public class SetupIssue: IEquatable<SetupIssue>, ICloneable
	{
		private string _text;
		private string _additionalInfo;
		private Severity _severity;

		public SetupIssue()
		{
		}

		public SetupIssue(string text, string additionalInfo, Severity severity)
		{
			_text = text;
			_additionalInfo = additionalInfo;
			_severity = severity;
		}

		public SetupIssue(SetupIssue toClone): this()
		{
			_text = ObjectTools.Clone(toClone._text);
			_additionalInfo = ObjectTools.Clone(toClone._additionalInfo);
			_severity = ObjectTools.Clone(toClone._severity);
		}

		[DataMember]
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		[DataMember]
		public string AdditionalInfo
		{
			get { return _additionalInfo; }
			set { _additionalInfo = value; }
		}

		[DataMember]
		public Severity Severity
		{
			get { return _severity; }
			set { _severity = value; }
		}

		public bool Equals(SetupIssue other)
		{
			return Equals((object)other);
		}

		protected bool IsEquals(SetupIssue other)
		{
			return
				ObjectTools.Equals(_text, other._text) &&
				ObjectTools.Equals(_additionalInfo, other._additionalInfo) &&
				ObjectTools.Equals(_severity, other._severity);
		}

		public override bool Equals(object obj)
		{
			var toCompare = obj as SetupIssue;
			return toCompare != null && IsEquals(toCompare);
		}

		public override int GetHashCode()
		{
			return
				ObjectTools.GetHashCode(_text) +
				ObjectTools.GetHashCode(_additionalInfo) +
				ObjectTools.GetHashCode(_severity);
		}

		public void Apply(SetupIssue other)
		{
			_text = other._text;
			_additionalInfo = other._additionalInfo;
			_severity = other._severity;
		}
		
		public void ApplyNonNulls(SetupIssue other)
		{
			if (!object.Equals(other._text, null)) _text = other._text;
			if (!object.Equals(other._additionalInfo, null)) _additionalInfo = other._additionalInfo;
			if (!object.Equals(other._severity, null)) _severity = other._severity;
		}

		protected virtual object MakeClone()
		{
			return new SetupIssue(this);
		}

		public SetupIssue Clone()
		{
			return (SetupIssue)MakeClone();
		}
		object ICloneable.Clone()
		{
			return MakeClone();
		}
	}
}
