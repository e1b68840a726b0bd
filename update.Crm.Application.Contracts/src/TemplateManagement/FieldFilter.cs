using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
[KnownType(typeof(HierarchicalFieldFilterRequest))]
[KnownType(typeof(CompareFieldFilterRequest))]
[KnownType(typeof(ComplexCompareFieldFilterRequest))]
[KnownType(typeof(CombinedFieldFilterRequest))]
[KnownType(typeof(StringFieldFilterRequest))]
[ServiceKnownType(typeof(HierarchicalFieldFilterRequest))]
[ServiceKnownType(typeof(CompareFieldFilterRequest))]
[ServiceKnownType(typeof(ComplexCompareFieldFilterRequest))]
[ServiceKnownType(typeof(CombinedFieldFilterRequest))]
[ServiceKnownType(typeof(StringFieldFilterRequest))]
[XmlInclude(typeof(HierarchicalFieldFilterRequest))]
[XmlInclude(typeof(ComplexCompareFieldFilterRequest))]
[XmlInclude(typeof(CombinedFieldFilterRequest))]
[XmlInclude(typeof(CompareFieldFilterRequest))]
[XmlInclude(typeof(StringFieldFilterRequest))]
public class FieldFilterRequest : IEquatable<FieldFilterRequest>, ICloneable
{


#region Private members

private string _infoAreaId;

#endregion

#region Constructors

public FieldFilterRequest()
{
}

public FieldFilterRequest(string infoAreaId)
{
  this._infoAreaId = infoAreaId;
}

public FieldFilterRequest(FieldFilterRequest toClone)
{
  _infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
}

#endregion

#region Public properties

[DataMember]
public string InfoAreaId
{
  get { return this._infoAreaId; }
  set { this._infoAreaId = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(FieldFilterRequest other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(FieldFilterRequest other)
{
  return ObjectTools.Equals(_infoAreaId, other._infoAreaId);
}

public override bool Equals(object obj)
{
  FieldFilterRequest other = obj as FieldFilterRequest;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_infoAreaId);
}

public void Apply(FieldFilterRequest other)
{
  this._infoAreaId = other._infoAreaId;
}

public void ApplyNonNulls(FieldFilterRequest other)
{
  if (!object.Equals(other._infoAreaId, null))
  {
    this._infoAreaId = other._infoAreaId;
  }
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new FieldFilterRequest(this);
}

public FieldFilterRequest Clone()
{
  return (FieldFilterRequest) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class DeleteTemplateItemRequest : IEquatable<DeleteTemplateItemRequest>, ICloneable
{


#region Private members

private string _templateItemURI;

#endregion

#region Constructors

public DeleteTemplateItemRequest()
{
}

public DeleteTemplateItemRequest(string templateItemURI)
{
  this._templateItemURI = templateItemURI;
}

public DeleteTemplateItemRequest(DeleteTemplateItemRequest toClone)
{
  _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
}

#endregion

#region Public properties

[DataMember]
public string TemplateItemURI
{
  get { return this._templateItemURI; }
  set { this._templateItemURI = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(DeleteTemplateItemRequest other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(DeleteTemplateItemRequest other)
{
  return ObjectTools.Equals(_templateItemURI, other._templateItemURI);
}

public override bool Equals(object obj)
{
  DeleteTemplateItemRequest other = obj as DeleteTemplateItemRequest;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_templateItemURI);
}

public void Apply(DeleteTemplateItemRequest other)
{
  this._templateItemURI = other._templateItemURI;
}

public void ApplyNonNulls(DeleteTemplateItemRequest other)
{
  if (!object.Equals(other._templateItemURI, null))
  {
    this._templateItemURI = other._templateItemURI;
  }
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new DeleteTemplateItemRequest(this);
}

public DeleteTemplateItemRequest Clone()
{
  return (DeleteTemplateItemRequest) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class DeleteTemplateItemResponse : IEquatable<DeleteTemplateItemResponse>, ICloneable
{


#region Private members

private bool _succeeded;

#endregion

#region Constructors

public DeleteTemplateItemResponse()
{
}

public DeleteTemplateItemResponse(bool succeeded)
{
  this._succeeded = succeeded;
}

public DeleteTemplateItemResponse(DeleteTemplateItemResponse toClone)
{
  _succeeded = ObjectTools.Clone(toClone._succeeded);
}

#endregion

#region Public properties

[DataMember]
public bool Succeeded
{
  get { return this._succeeded; }
  set { this._succeeded = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(DeleteTemplateItemResponse other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(DeleteTemplateItemResponse other)
{
  return ObjectTools.Equals(_succeeded, other._succeeded);
}

public override bool Equals(object obj)
{
  DeleteTemplateItemResponse other = obj as DeleteTemplateItemResponse;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_succeeded);
}

public void Apply(DeleteTemplateItemResponse other)
{
  this._succeeded = other._succeeded;
}

public void ApplyNonNulls(DeleteTemplateItemResponse other)
{
  this._succeeded = other._succeeded;
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new DeleteTemplateItemResponse(this);
}

public DeleteTemplateItemResponse Clone()
{
  return (DeleteTemplateItemResponse) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class GetDescriptionRequest : IEquatable<GetDescriptionRequest>, ICloneable
{


#region Private members

private string _templateItemURI;
private string _languageNumber;
private bool _invalidateConfigurationCache;

#endregion

#region Constructors

public GetDescriptionRequest()
{
}

public GetDescriptionRequest(string templateItemURI, string languageNumber, bool invalidateConfigurationCache)
{
  this._templateItemURI = templateItemURI;
  this._languageNumber = languageNumber;
  this._invalidateConfigurationCache = invalidateConfigurationCache;
}

public GetDescriptionRequest(GetDescriptionRequest toClone)
{
  _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
  _languageNumber = ObjectTools.Clone(toClone._languageNumber);
  _invalidateConfigurationCache = ObjectTools.Clone(toClone._invalidateConfigurationCache);
}

#endregion

#region Public properties

[DataMember]
public string TemplateItemURI
{
  get { return this._templateItemURI; }
  set { this._templateItemURI = value; }
}

[DataMember]
public string LanguageNumber
{
  get { return this._languageNumber; }
  set { this._languageNumber = value; }
}

[DataMember]
public bool InvalidateConfigurationCache
{
  get { return this._invalidateConfigurationCache; }
  set { this._invalidateConfigurationCache = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(GetDescriptionRequest other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(GetDescriptionRequest other)
{
  return ObjectTools.Equals(_templateItemURI, other._templateItemURI) && ObjectTools.Equals(_languageNumber, other._languageNumber) && ObjectTools.Equals(_invalidateConfigurationCache, other._invalidateConfigurationCache);
}

public override bool Equals(object obj)
{
  GetDescriptionRequest other = obj as GetDescriptionRequest;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_templateItemURI) + ObjectTools.GetHashCode(_languageNumber) + ObjectTools.GetHashCode(_invalidateConfigurationCache);
}

public void Apply(GetDescriptionRequest other)
{
  this._templateItemURI = other._templateItemURI;
  this._languageNumber = other._languageNumber;
  this._invalidateConfigurationCache = other._invalidateConfigurationCache;
}

public void ApplyNonNulls(GetDescriptionRequest other)
{
  if (!object.Equals(other._templateItemURI, null))
  {
    this._templateItemURI = other._templateItemURI;
  }
  if (!object.Equals(other._languageNumber, null))
  {
    this._languageNumber = other._languageNumber;
  }
  this._invalidateConfigurationCache = other._invalidateConfigurationCache;
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new GetDescriptionRequest(this);
}

public GetDescriptionRequest Clone()
{
  return (GetDescriptionRequest) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class TemplateItemRequest : IEquatable<TemplateItemRequest>, ICloneable
{


#region Private members

private string _templateItemURI;
private string _linkId;
private bool _recursive;
private BodyRichness _bodyRichness;
private CatalogValueEncoding _catalogValueEncoding;
private bool _useBaseIds;
private bool _omitReferenceString;
private FieldFilterRequest _fieldFilterRequest;

#endregion

#region Constructors

public TemplateItemRequest()
{
}

public TemplateItemRequest(string templateItemURI, string linkId, bool recursive, BodyRichness bodyRichness, CatalogValueEncoding catalogValueEncoding, bool useBaseIds, bool omitReferenceString, FieldFilterRequest fieldFilterRequest)
{
  this._templateItemURI = templateItemURI;
  this._linkId = linkId;
  this._recursive = recursive;
  this._bodyRichness = bodyRichness;
  this._catalogValueEncoding = catalogValueEncoding;
  this._useBaseIds = useBaseIds;
  this._omitReferenceString = omitReferenceString;
  this._fieldFilterRequest = fieldFilterRequest;
}

public TemplateItemRequest(TemplateItemRequest toClone)
{
  _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
  _linkId = ObjectTools.Clone(toClone._linkId);
  _recursive = ObjectTools.Clone(toClone._recursive);
  _bodyRichness = ObjectTools.Clone(toClone._bodyRichness);
  _catalogValueEncoding = ObjectTools.Clone(toClone._catalogValueEncoding);
  _useBaseIds = ObjectTools.Clone(toClone._useBaseIds);
  _omitReferenceString = ObjectTools.Clone(toClone._omitReferenceString);
  _fieldFilterRequest = ObjectTools.Clone(toClone._fieldFilterRequest);
}

#endregion

#region Public properties

[DataMember]
public string TemplateItemURI
{
  get { return this._templateItemURI; }
  set { this._templateItemURI = value; }
}

[DataMember]
public string LinkId
{
  get { return this._linkId; }
  set { this._linkId = value; }
}

[DataMember]
public bool Recursive
{
  get { return this._recursive; }
  set { this._recursive = value; }
}

[DataMember]
public BodyRichness BodyRichness
{
  get { return this._bodyRichness; }
  set { this._bodyRichness = value; }
}

[DataMember]
public CatalogValueEncoding CatalogValueEncoding
{
  get { return this._catalogValueEncoding; }
  set { this._catalogValueEncoding = value; }
}

[DataMember]
public bool UseBaseIds
{
  get { return this._useBaseIds; }
  set { this._useBaseIds = value; }
}

[DataMember]
public bool OmitReferenceString
{
  get { return this._omitReferenceString; }
  set { this._omitReferenceString = value; }
}

[DataMember]
public FieldFilterRequest FieldFilterRequest
{
  get { return this._fieldFilterRequest; }
  set { this._fieldFilterRequest = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(TemplateItemRequest other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(TemplateItemRequest other)
{
  return ObjectTools.Equals(_templateItemURI, other._templateItemURI) && ObjectTools.Equals(_linkId, other._linkId) && ObjectTools.Equals(_recursive, other._recursive) && ObjectTools.Equals(_bodyRichness, other._bodyRichness) && ObjectTools.Equals(_catalogValueEncoding, other._catalogValueEncoding) && ObjectTools.Equals(_useBaseIds, other._useBaseIds) && ObjectTools.Equals(_omitReferenceString, other._omitReferenceString) && ObjectTools.Equals(_fieldFilterRequest, other._fieldFilterRequest);
}

public override bool Equals(object obj)
{
  TemplateItemRequest other = obj as TemplateItemRequest;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_templateItemURI) + ObjectTools.GetHashCode(_linkId) + ObjectTools.GetHashCode(_recursive) + ObjectTools.GetHashCode(_bodyRichness) + ObjectTools.GetHashCode(_catalogValueEncoding) + ObjectTools.GetHashCode(_useBaseIds) + ObjectTools.GetHashCode(_omitReferenceString) + ObjectTools.GetHashCode(_fieldFilterRequest);
}

public void Apply(TemplateItemRequest other)
{
  this._templateItemURI = other._templateItemURI;
  this._linkId = other._linkId;
  this._recursive = other._recursive;
  this._bodyRichness = other._bodyRichness;
  this._catalogValueEncoding = other._catalogValueEncoding;
  this._useBaseIds = other._useBaseIds;
  this._omitReferenceString = other._omitReferenceString;
  this._fieldFilterRequest = other._fieldFilterRequest;
}

public void ApplyNonNulls(TemplateItemRequest other)
{
  if (!object.Equals(other._templateItemURI, null))
  {
    this._templateItemURI = other._templateItemURI;
  }
  if (!object.Equals(other._linkId, null))
  {
    this._linkId = other._linkId;
  }
  this._recursive = other._recursive;
  if (!object.Equals(other._bodyRichness, null))
  {
    this._bodyRichness = other._bodyRichness;
  }
  if (!object.Equals(other._catalogValueEncoding, null))
  {
    this._catalogValueEncoding = other._catalogValueEncoding;
  }
  this._useBaseIds = other._useBaseIds;
  this._omitReferenceString = other._omitReferenceString;
  if (!object.Equals(other._fieldFilterRequest, null))
  {
    this._fieldFilterRequest = other._fieldFilterRequest;
  }
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new TemplateItemRequest(this);
}

public TemplateItemRequest Clone()
{
  return (TemplateItemRequest) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class TemplateItemResponse : IEquatable<TemplateItemResponse>, ICloneable
{


#region Private members

private string _templateItemURI;
private string _templateItemType;
private string _templateItemXml;

#endregion

#region Constructors

public TemplateItemResponse()
{
}

public TemplateItemResponse(string templateItemURI, string templateItemType, string templateItemXml)
{
  this._templateItemURI = templateItemURI;
  this._templateItemType = templateItemType;
  this._templateItemXml = templateItemXml;
}

public TemplateItemResponse(TemplateItemResponse toClone)
{
  _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
  _templateItemType = ObjectTools.Clone(toClone._templateItemType);
  _templateItemXml = ObjectTools.Clone(toClone._templateItemXml);
}

#endregion

#region Public properties

[DataMember]
public string TemplateItemURI
{
  get { return this._templateItemURI; }
  set { this._templateItemURI = value; }
}

[DataMember]
public string TemplateItemType
{
  get { return this._templateItemType; }
  set { this._templateItemType = value; }
}

[DataMember]
public string TemplateItemXml
{
  get { return this._templateItemXml; }
  set { this._templateItemXml = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(TemplateItemResponse other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(TemplateItemResponse other)
{
  return ObjectTools.Equals(_templateItemURI, other._templateItemURI) && ObjectTools.Equals(_templateItemType, other._templateItemType) && ObjectTools.Equals(_templateItemXml, other._templateItemXml);
}

public override bool Equals(object obj)
{
  TemplateItemResponse other = obj as TemplateItemResponse;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_templateItemURI) + ObjectTools.GetHashCode(_templateItemType) + ObjectTools.GetHashCode(_templateItemXml);
}

public void Apply(TemplateItemResponse other)
{
  this._templateItemURI = other._templateItemURI;
  this._templateItemType = other._templateItemType;
  this._templateItemXml = other._templateItemXml;
}

public void ApplyNonNulls(TemplateItemResponse other)
{
  if (!object.Equals(other._templateItemURI, null))
  {
    this._templateItemURI = other._templateItemURI;
  }
  if (!object.Equals(other._templateItemType, null))
  {
    this._templateItemType = other._templateItemType;
  }
  if (!object.Equals(other._templateItemXml, null))
  {
    this._templateItemXml = other._templateItemXml;
  }
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new TemplateItemResponse(this);
}

public TemplateItemResponse Clone()
{
  return (TemplateItemResponse) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class SaveTemplateRequest : IEquatable<SaveTemplateRequest>, ICloneable
{


#region Private members

private string _templateURI;
private string _templateXml;
private UpdateFormatsVersionRequest _updateFormatsVersionRequest;

#endregion

#region Constructors

public SaveTemplateRequest()
{
}

public SaveTemplateRequest(string templateURI, string templateXml, UpdateFormatsVersionRequest updateFormatsVersionRequest)
{
  this._templateURI = templateURI;
  this._templateXml = templateXml;
  this._updateFormatsVersionRequest = updateFormatsVersionRequest;
}

public SaveTemplateRequest(SaveTemplateRequest toClone)
{
  _templateURI = ObjectTools.Clone(toClone._templateURI);
  _templateXml = ObjectTools.Clone(toClone._templateXml);
  _updateFormatsVersionRequest = ObjectTools.Clone(toClone._updateFormatsVersionRequest);
}

#endregion

#region Public properties

[DataMember]
public string TemplateURI
{
  get { return this._templateURI; }
  set { this._templateURI = value; }
}

[DataMember]
public string TemplateXml
{
  get { return this._templateXml; }
  set { this._templateXml = value; }
}

[DataMember]
public UpdateFormatsVersionRequest UpdateFormatsVersionRequest
{
  get { return this._updateFormatsVersionRequest; }
  set { this._updateFormatsVersionRequest = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(SaveTemplateRequest other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(SaveTemplateRequest other)
{
  return ObjectTools.Equals(_templateURI, other._templateURI) && ObjectTools.Equals(_templateXml, other._templateXml) && ObjectTools.Equals(_updateFormatsVersionRequest, other._updateFormatsVersionRequest);
}

public override bool Equals(object obj)
{
  SaveTemplateRequest other = obj as SaveTemplateRequest;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_templateURI) + ObjectTools.GetHashCode(_templateXml) + ObjectTools.GetHashCode(_updateFormatsVersionRequest);
}

public void Apply(SaveTemplateRequest other)
{
  this._templateURI = other._templateURI;
  this._templateXml = other._templateXml;
  this._updateFormatsVersionRequest = other._updateFormatsVersionRequest;
}

public void ApplyNonNulls(SaveTemplateRequest other)
{
  if (!object.Equals(other._templateURI, null))
  {
    this._templateURI = other._templateURI;
  }
  if (!object.Equals(other._templateXml, null))
  {
    this._templateXml = other._templateXml;
  }
  if (!object.Equals(other._updateFormatsVersionRequest, null))
  {
    this._updateFormatsVersionRequest = other._updateFormatsVersionRequest;
  }
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new SaveTemplateRequest(this);
}

public SaveTemplateRequest Clone()
{
  return (SaveTemplateRequest) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

[GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
[DataContract(Namespace="http://schema.vendor.example/crm.eight/data")]
public class LoadTemplateResponse : IEquatable<LoadTemplateResponse>, ICloneable
{


#region Private members

private string _templateURI;
private string _templateXml;

#endregion

#region Constructors

public LoadTemplateResponse()
{
}

public LoadTemplateResponse(string templateURI, string templateXml)
{
  this._templateURI = templateURI;
  this._templateXml = templateXml;
}

public LoadTemplateResponse(LoadTemplateResponse toClone)
{
  _templateURI = ObjectTools.Clone(toClone._templateURI);
  _templateXml = ObjectTools.Clone(toClone._templateXml);
}

#endregion

#region Public properties

[DataMember]
public string TemplateURI
{
  get { return this._templateURI; }
  set { this._templateURI = value; }
}

[DataMember]
public string TemplateXml
{
  get { return this._templateXml; }
  set { this._templateXml = value; }
}

#endregion

#region Equals and GetHashCode implementation

public bool Equals(LoadTemplateResponse other)
{
  return this.Equals((object) other);
}

protected bool IsEquals(LoadTemplateResponse other)
{
  return ObjectTools.Equals(_templateURI, other._templateURI) && ObjectTools.Equals(_templateXml, other._templateXml);
}

public override bool Equals(object obj)
{
  LoadTemplateResponse other = obj as LoadTemplateResponse;
  return other != null && this.IsEquals(other);
}

public override int GetHashCode()
{
  return ObjectTools.GetHashCode(_templateURI) + ObjectTools.GetHashCode(_templateXml);
}

public void Apply(LoadTemplateResponse other)
{
  this._templateURI = other._templateURI;
  this._templateXml = other._templateXml;
}

public void ApplyNonNulls(LoadTemplateResponse other)
{
  if (!object.Equals(other._templateURI, null))
  {
    this._templateURI = other._templateURI;
  }
  if (!object.Equals(other._templateXml, null))
  {
    this._templateXml = other._templateXml;
  }
}

#endregion

#region ICloneable Members

protected virtual object MakeClone()
{
  return new LoadTemplateResponse(this);
}

public LoadTemplateResponse Clone()
{
  return (LoadTemplateResponse) this.MakeClone();
}

object ICloneable.Clone()
{
  return this.MakeClone();
}

#endregion

}

}
