using System;
using System.ServiceModel;
using update.Lib.Contracts;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace update.Configuration.Contracts.Services
{
    #region contract classes
#pragma warning disable 1591
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TextGroupRequest : IEquatable<TextGroupRequest>, ICloneable
    {
        private string _name;
        private string _language;

        public TextGroupRequest() { }
        public TextGroupRequest(string name, string language)
        {
            this._name = name;
            this._language = language;
        }
        public TextGroupRequest(TextGroupRequest toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
            this._language = ObjectTools.Clone(toClone._language);
        }

        #region public members

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        [DataMember]
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TextGroupRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TextGroupRequest other)
        {
            return ObjectTools.Equals(_name, other._name) &&
             ObjectTools.Equals(_language, other._language);
        }
        public override bool Equals(object obj)
        {
            TextGroupRequest casted = obj as TextGroupRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_name)
             + ObjectTools.GetHashCode(_language);
        }
        #endregion

        #region ICloneable members
        public void Apply(TextGroupRequest other)
        {
            _name = other._name;
            _language = other._language;
        }
        public void ApplyNonNulls(TextGroupRequest other)
        {
            if (!object.Equals(other._name, null))
                _name = other._name;
            if (!object.Equals(other._language, null))
                _language = other._language;
        }
        protected virtual object MakeClone()
        {
            return new TextGroupRequest(this);
        }

        public TextGroupRequest Clone()
        {
            return (TextGroupRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TextGroupResponse : IEquatable<TextGroupResponse>, ICloneable
    {
        private TextGroup _textGroup;

        public TextGroupResponse() { }
        public TextGroupResponse(TextGroup textGroup)
        {
            this._textGroup = textGroup;
        }
        public TextGroupResponse(TextGroupResponse toClone)
        {
            this._textGroup = ObjectTools.Clone(toClone._textGroup);
        }

        #region public members

        [DataMember]
        public TextGroup TextGroup
        {
            get { return _textGroup; }
            set { _textGroup = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TextGroupResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TextGroupResponse other)
        {
            return ObjectTools.Equals(_textGroup, other._textGroup);
        }
        public override bool Equals(object obj)
        {
            TextGroupResponse casted = obj as TextGroupResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_textGroup);
        }
        #endregion

        #region ICloneable members
        public void Apply(TextGroupResponse other)
        {
            _textGroup = other._textGroup;
        }
        public void ApplyNonNulls(TextGroupResponse other)
        {
            if (!object.Equals(other._textGroup, null))
                _textGroup = other._textGroup;
        }
        protected virtual object MakeClone()
        {
            return new TextGroupResponse(this);
        }

        public TextGroupResponse Clone()
        {
            return (TextGroupResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AllTextGroupsResponse : IEquatable<AllTextGroupsResponse>, ICloneable
    {
        private TextGroup[] _textGroups;

        public AllTextGroupsResponse() { }
        public AllTextGroupsResponse(TextGroup[] textGroups)
        {
            this._textGroups = textGroups;
        }
        public AllTextGroupsResponse(AllTextGroupsResponse toClone)
        {
            this._textGroups = ObjectTools.Clone<TextGroup>(toClone._textGroups, ObjectTools.Clone<TextGroup>);
        }

        #region public members

        [DataMember]
        public TextGroup[] TextGroups
        {
            get { return _textGroups; }
            set { _textGroups = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(AllTextGroupsResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(AllTextGroupsResponse other)
        {
            return ObjectTools.Equals<TextGroup>(_textGroups, other._textGroups, ObjectTools.Equals<TextGroup>);
        }
        public override bool Equals(object obj)
        {
            AllTextGroupsResponse casted = obj as AllTextGroupsResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<TextGroup>(_textGroups, ObjectTools.GetHashCode<TextGroup>);
        }
        #endregion

        #region ICloneable members
        public void Apply(AllTextGroupsResponse other)
        {
            _textGroups = other._textGroups;
        }
        public void ApplyNonNulls(AllTextGroupsResponse other)
        {
            if (!object.Equals(other._textGroups, null))
                _textGroups = other._textGroups;
        }
        protected virtual object MakeClone()
        {
            return new AllTextGroupsResponse(this);
        }

        public AllTextGroupsResponse Clone()
        {
            return (AllTextGroupsResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class HeaderTextRequest : IEquatable<HeaderTextRequest>, ICloneable
    {
        private string _name;

        public HeaderTextRequest() { }
        public HeaderTextRequest(string name)
        {
            this._name = name;
        }
        public HeaderTextRequest(HeaderTextRequest toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
        }

        #region public members

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(HeaderTextRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(HeaderTextRequest other)
        {
            return ObjectTools.Equals(_name, other._name);
        }
        public override bool Equals(object obj)
        {
            HeaderTextRequest casted = obj as HeaderTextRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_name);
        }
        #endregion

        #region ICloneable members
        public void Apply(HeaderTextRequest other)
        {
            _name = other._name;
        }
        public void ApplyNonNulls(HeaderTextRequest other)
        {
            if (!object.Equals(other._name, null))
                _name = other._name;
        }
        protected virtual object MakeClone()
        {
            return new HeaderTextRequest(this);
        }

        public HeaderTextRequest Clone()
        {
            return (HeaderTextRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableCaptionRequest : IEquatable<TableCaptionRequest>, ICloneable
    {
        private string _name;

        public TableCaptionRequest() { }
        public TableCaptionRequest(string name)
        {
            this._name = name;
        }
        public TableCaptionRequest(TableCaptionRequest toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
        }

        #region public members

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TableCaptionRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TableCaptionRequest other)
        {
            return ObjectTools.Equals(_name, other._name);
        }
        public override bool Equals(object obj)
        {
            TableCaptionRequest casted = obj as TableCaptionRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_name);
        }
        #endregion

        #region ICloneable members
        public void Apply(TableCaptionRequest other)
        {
            _name = other._name;
        }
        public void ApplyNonNulls(TableCaptionRequest other)
        {
            if (!object.Equals(other._name, null))
                _name = other._name;
        }
        protected virtual object MakeClone()
        {
            return new TableCaptionRequest(this);
        }

        public TableCaptionRequest Clone()
        {
            return (TableCaptionRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableCaptionResponse : IEquatable<TableCaptionResponse>, ICloneable
    {
        private TableCaption _definition;

        public TableCaptionResponse() { }
        public TableCaptionResponse(TableCaption definition)
        {
            this._definition = definition;
        }
        public TableCaptionResponse(TableCaptionResponse toClone)
        {
            this._definition = ObjectTools.Clone(toClone._definition);
        }

        #region public members

        [DataMember]
        public TableCaption Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TableCaptionResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TableCaptionResponse other)
        {
            return ObjectTools.Equals(_definition, other._definition);
        }
        public override bool Equals(object obj)
        {
            TableCaptionResponse casted = obj as TableCaptionResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_definition);
        }
        #endregion

        #region ICloneable members
        public void Apply(TableCaptionResponse other)
        {
            _definition = other._definition;
        }
        public void ApplyNonNulls(TableCaptionResponse other)
        {
            if (!object.Equals(other._definition, null))
                _definition = other._definition;
        }
        protected virtual object MakeClone()
        {
            return new TableCaptionResponse(this);
        }

        public TableCaptionResponse Clone()
        {
            return (TableCaptionResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigurationRequest : IEquatable<WebConfigurationRequest>, ICloneable
    {
        private string _id;

        public WebConfigurationRequest() { }
        public WebConfigurationRequest(string id)
        {
            this._id = id;
        }
        public WebConfigurationRequest(WebConfigurationRequest toClone)
        {
            this._id = ObjectTools.Clone(toClone._id);
        }

        #region public members

        [DataMember]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(WebConfigurationRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(WebConfigurationRequest other)
        {
            return ObjectTools.Equals(_id, other._id);
        }
        public override bool Equals(object obj)
        {
            WebConfigurationRequest casted = obj as WebConfigurationRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_id);
        }
        #endregion

        #region ICloneable members
        public void Apply(WebConfigurationRequest other)
        {
            _id = other._id;
        }
        public void ApplyNonNulls(WebConfigurationRequest other)
        {
            if (!object.Equals(other._id, null))
                _id = other._id;
        }
        protected virtual object MakeClone()
        {
            return new WebConfigurationRequest(this);
        }

        public WebConfigurationRequest Clone()
        {
            return (WebConfigurationRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigurationResponse : IEquatable<WebConfigurationResponse>, ICloneable
    {
        private WebConfigValue[] _values;

        public WebConfigurationResponse() { }
        public WebConfigurationResponse(WebConfigValue[] values)
        {
            this._values = values;
        }
        public WebConfigurationResponse(WebConfigurationResponse toClone)
        {
            this._values = ObjectTools.Clone<WebConfigValue>(toClone._values, ObjectTools.Clone<WebConfigValue>);
        }

        #region public members

        [DataMember]
        public WebConfigValue[] Values
        {
            get { return _values; }
            set { _values = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(WebConfigurationResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(WebConfigurationResponse other)
        {
            return ObjectTools.Equals<WebConfigValue>(_values, other._values, ObjectTools.Equals<WebConfigValue>);
        }
        public override bool Equals(object obj)
        {
            WebConfigurationResponse casted = obj as WebConfigurationResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<WebConfigValue>(_values, ObjectTools.GetHashCode<WebConfigValue>);
        }
        #endregion

        #region ICloneable members
        public void Apply(WebConfigurationResponse other)
        {
            _values = other._values;
        }
        public void ApplyNonNulls(WebConfigurationResponse other)
        {
            if (!object.Equals(other._values, null))
                _values = other._values;
        }
        protected virtual object MakeClone()
        {
            return new WebConfigurationResponse(this);
        }

        public WebConfigurationResponse Clone()
        {
            return (WebConfigurationResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigurationUpdateRequest : IEquatable<WebConfigurationUpdateRequest>, ICloneable
    {
        private string _name;
        private string _value;

        public WebConfigurationUpdateRequest() { }
        public WebConfigurationUpdateRequest(string name, string value)
        {
            this._name = name;
            this._value = value;
        }
        public WebConfigurationUpdateRequest(WebConfigurationUpdateRequest toClone)
        {
            this._name = ObjectTools.Clone(toClone._name);
            this._value = ObjectTools.Clone(toClone._value);
        }

        #region public members

        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }


        [DataMember]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(WebConfigurationUpdateRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(WebConfigurationUpdateRequest other)
        {
            return ObjectTools.Equals(_name, other._name) &&
             ObjectTools.Equals(_value, other._value);
        }
        public override bool Equals(object obj)
        {
            WebConfigurationUpdateRequest casted = obj as WebConfigurationUpdateRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_name)
             + ObjectTools.GetHashCode(_value);
        }
        #endregion

        #region ICloneable members
        public void Apply(WebConfigurationUpdateRequest other)
        {
            _name = other._name;
            _value = other._value;
        }
        public void ApplyNonNulls(WebConfigurationUpdateRequest other)
        {
            if (!object.Equals(other._name, null))
                _name = other._name;
            if (!object.Equals(other._value, null))
                _value = other._value;
        }
        protected virtual object MakeClone()
        {
            return new WebConfigurationUpdateRequest(this);
        }

        public WebConfigurationUpdateRequest Clone()
        {
            return (WebConfigurationUpdateRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class WebConfigurationUpdateResponse : IEquatable<WebConfigurationUpdateResponse>, ICloneable
    {

        public WebConfigurationUpdateResponse() { }
        public WebConfigurationUpdateResponse(WebConfigurationUpdateResponse toClone)
        {
        }
        #region IEquatable members
        public bool Equals(WebConfigurationUpdateResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(WebConfigurationUpdateResponse other)
        {
            return true;
        }
        public override bool Equals(object obj)
        {
            return obj is WebConfigurationUpdateResponse;
        }
        public override int GetHashCode()
        {
            return typeof(WebConfigurationUpdateResponse).GetHashCode();
        }
        #endregion

        #region ICloneable members
        public void Apply(WebConfigurationUpdateResponse other)
        {
        }
        public void ApplyNonNulls(WebConfigurationUpdateResponse other)
        {
        }
        protected virtual object MakeClone()
        {
            return new WebConfigurationUpdateResponse(this);
        }

        public WebConfigurationUpdateResponse Clone()
        {
            return (WebConfigurationUpdateResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableSettingRequest : IEquatable<TableSettingRequest>, ICloneable
    {
        private string _infoArea;

        public TableSettingRequest() { }
        public TableSettingRequest(string infoArea)
        {
            this._infoArea = infoArea;
        }
        public TableSettingRequest(TableSettingRequest toClone)
        {
            this._infoArea = ObjectTools.Clone(toClone._infoArea);
        }

        #region public members

        [DataMember]
        public string InfoArea
        {
            get { return _infoArea; }
            set { _infoArea = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TableSettingRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TableSettingRequest other)
        {
            return ObjectTools.Equals(_infoArea, other._infoArea);
        }
        public override bool Equals(object obj)
        {
            TableSettingRequest casted = obj as TableSettingRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_infoArea);
        }
        #endregion

        #region ICloneable members
        public void Apply(TableSettingRequest other)
        {
            _infoArea = other._infoArea;
        }
        public void ApplyNonNulls(TableSettingRequest other)
        {
            if (!object.Equals(other._infoArea, null))
                _infoArea = other._infoArea;
        }
        protected virtual object MakeClone()
        {
            return new TableSettingRequest(this);
        }

        public TableSettingRequest Clone()
        {
            return (TableSettingRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AllFieldGroupsRequest : IEquatable<AllFieldGroupsRequest>, ICloneable
    {
        private string _infoArea;

        public AllFieldGroupsRequest() { }
        public AllFieldGroupsRequest(string infoArea)
        {
            this._infoArea = infoArea;
        }
        public AllFieldGroupsRequest(AllFieldGroupsRequest toClone)
        {
            this._infoArea = ObjectTools.Clone(toClone._infoArea);
        }

        #region public members

        [DataMember]
        public string InfoArea
        {
            get { return _infoArea; }
            set { _infoArea = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(AllFieldGroupsRequest other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(AllFieldGroupsRequest other)
        {
            return ObjectTools.Equals(_infoArea, other._infoArea);
        }
        public override bool Equals(object obj)
        {
            AllFieldGroupsRequest casted = obj as AllFieldGroupsRequest;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_infoArea);
        }
        #endregion

        #region ICloneable members
        public void Apply(AllFieldGroupsRequest other)
        {
            _infoArea = other._infoArea;
        }
        public void ApplyNonNulls(AllFieldGroupsRequest other)
        {
            if (!object.Equals(other._infoArea, null))
                _infoArea = other._infoArea;
        }
        protected virtual object MakeClone()
        {
            return new AllFieldGroupsRequest(this);
        }

        public AllFieldGroupsRequest Clone()
        {
            return (AllFieldGroupsRequest)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableSettingResponse : IEquatable<TableSettingResponse>, ICloneable
    {
        private TableSetting _tableSetting;

        public TableSettingResponse() { }
        public TableSettingResponse(TableSetting tableSetting)
        {
            this._tableSetting = tableSetting;
        }
        public TableSettingResponse(TableSettingResponse toClone)
        {
            this._tableSetting = ObjectTools.Clone(toClone._tableSetting);
        }

        #region public members

        [DataMember]
        public TableSetting TableSetting
        {
            get { return _tableSetting; }
            set { _tableSetting = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TableSettingResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TableSettingResponse other)
        {
            return ObjectTools.Equals(_tableSetting, other._tableSetting);
        }
        public override bool Equals(object obj)
        {
            TableSettingResponse casted = obj as TableSettingResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_tableSetting);
        }
        #endregion

        #region ICloneable members
        public void Apply(TableSettingResponse other)
        {
            _tableSetting = other._tableSetting;
        }
        public void ApplyNonNulls(TableSettingResponse other)
        {
            if (!object.Equals(other._tableSetting, null))
                _tableSetting = other._tableSetting;
        }
        protected virtual object MakeClone()
        {
            return new TableSettingResponse(this);
        }

        public TableSettingResponse Clone()
        {
            return (TableSettingResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class TableSettingsResponse : IEquatable<TableSettingsResponse>, ICloneable
    {
        private TableSetting[] _tableSettings;

        public TableSettingsResponse() { }
        public TableSettingsResponse(TableSetting[] tableSettings)
        {
            this._tableSettings = tableSettings;
        }
        public TableSettingsResponse(TableSettingsResponse toClone)
        {
            this._tableSettings = ObjectTools.Clone<TableSetting>(toClone._tableSettings, ObjectTools.Clone<TableSetting>);
        }

        #region public members

        [DataMember]
        public TableSetting[] TableSettings
        {
            get { return _tableSettings; }
            set { _tableSettings = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(TableSettingsResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(TableSettingsResponse other)
        {
            return ObjectTools.Equals<TableSetting>(_tableSettings, other._tableSettings, ObjectTools.Equals<TableSetting>);
        }
        public override bool Equals(object obj)
        {
            TableSettingsResponse casted = obj as TableSettingsResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<TableSetting>(_tableSettings, ObjectTools.GetHashCode<TableSetting>);
        }
        #endregion

        #region ICloneable members
        public void Apply(TableSettingsResponse other)
        {
            _tableSettings = other._tableSettings;
        }
        public void ApplyNonNulls(TableSettingsResponse other)
        {
            if (!object.Equals(other._tableSettings, null))
                _tableSettings = other._tableSettings;
        }
        protected virtual object MakeClone()
        {
            return new TableSettingsResponse(this);
        }

        public TableSettingsResponse Clone()
        {
            return (TableSettingsResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
    [DataContract(Namespace = "http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class AllFieldGroupsResponse : IEquatable<AllFieldGroupsResponse>, ICloneable
    {
        private FieldGroup[] _fieldGroups;

        public AllFieldGroupsResponse() { }
        public AllFieldGroupsResponse(FieldGroup[] fieldGroups)
        {
            this._fieldGroups = fieldGroups;
        }
        public AllFieldGroupsResponse(AllFieldGroupsResponse toClone)
        {
            this._fieldGroups = ObjectTools.Clone<FieldGroup>(toClone._fieldGroups, ObjectTools.Clone<FieldGroup>);
        }

        #region public members

        [DataMember]
        public FieldGroup[] FieldGroups
        {
            get { return _fieldGroups; }
            set { _fieldGroups = value; }
        }


        #endregion

        #region IEquatable members
        public bool Equals(AllFieldGroupsResponse other)
        {
            return Equals((object)other);
        }
        protected bool IsEquals(AllFieldGroupsResponse other)
        {
            return ObjectTools.Equals<FieldGroup>(_fieldGroups, other._fieldGroups, ObjectTools.Equals<FieldGroup>);
        }
        public override bool Equals(object obj)
        {
            AllFieldGroupsResponse casted = obj as AllFieldGroupsResponse;
            return (casted != null) && IsEquals(casted);
        }
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode<FieldGroup>(_fieldGroups, ObjectTools.GetHashCode<FieldGroup>);
        }
        #endregion

        #region ICloneable members
        public void Apply(AllFieldGroupsResponse other)
        {
            _fieldGroups = other._fieldGroups;
        }
        public void ApplyNonNulls(AllFieldGroupsResponse other)
        {
            if (!object.Equals(other._fieldGroups, null))
                _fieldGroups = other._fieldGroups;
        }
        protected virtual object MakeClone()
        {
            return new AllFieldGroupsResponse(this);
        }

        public AllFieldGroupsResponse Clone()
        {
            return (AllFieldGroupsResponse)MakeClone();
        }
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion
    }
#pragma warning restore 1591
    #endregion 
}
