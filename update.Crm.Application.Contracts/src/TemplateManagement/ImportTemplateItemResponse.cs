using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// ImportTemplateItemResponse is the response object for the ImportTemplateItem() method and returns the Ids of the items created or modified in 
    /// the import.  RecordId is the new languagetext id if its part of a topic or topicnote item.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace = "http://schema.vendor.example/vendor.eight/data")]
    public class ImportTemplateItemResponse : IEquatable<ImportTemplateItemResponse>, ICloneable
    {
        string _templateItemURI;
        TemplateItemStatus _responseStatus;
        TemplateItemSaveStatus _saveStatus;
        string _responseXml;
        string _templateItemURIOriginal;
        string _recordId;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImportTemplateItemResponse()
        {
        }

        /// <summary>
        /// Fully initializing constructor
        /// </summary>
        public ImportTemplateItemResponse(string templateItemURI,
                                          TemplateItemStatus responseStatus,
                                          TemplateItemSaveStatus saveStatus,
                                          string responseXml,
                                          string templateItemURIOriginal,
                                          string recordId)
        {
            _templateItemURI = templateItemURI;
            _responseStatus = responseStatus;
            _saveStatus = saveStatus;
            _responseXml = responseXml;
            _templateItemURIOriginal = templateItemURIOriginal;
            _recordId = recordId;
        }

        /// <summary>
        /// Clone constructor.  Performs a "deep" clone.  
        /// <param name="toClone">Caller's clone source. Can't be null. Instance of type <see cref="ImportTemplateItemResponse"/>.</param>
        /// </summary>
        public ImportTemplateItemResponse(ImportTemplateItemResponse toClone)
        {
            _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
            _responseStatus = ObjectTools.Clone(toClone._responseStatus);
            _saveStatus = ObjectTools.Clone(toClone._saveStatus);
            _responseXml = ObjectTools.Clone(toClone._responseXml);
            _templateItemURIOriginal = ObjectTools.Clone(toClone._templateItemURIOriginal);
            _recordId = ObjectTools.Clone(toClone._recordId);
        }

        /// <summary>
        /// TemplateItemURI property.
        /// </summary>
        [DataMember]
        public string TemplateItemURI
        {
            get { return _templateItemURI; }
            set { _templateItemURI = value; }
        }

        /// <summary>
        /// ResponseStatus property.
        /// </summary>
        [DataMember]
        public TemplateItemStatus ResponseStatus
        {
            get { return _responseStatus; }
            set { _responseStatus = value; }
        }

        /// <summary>
        /// SaveStatus property.
        /// </summary>
        [DataMember]
        public TemplateItemSaveStatus SaveStatus
        {
            get { return _saveStatus; }
            set { _saveStatus = value; }
        }

        /// <summary>
        /// ResponseXml property.
        /// </summary>
        [DataMember]
        public string ResponseXml
        {
            get { return _responseXml; }
            set { _responseXml = value; }
        }

        /// <summary>
        /// TemplateItemURIOriginal property.
        /// </summary>
        [DataMember]
        public string TemplateItemURIOriginal
        {
            get { return _templateItemURIOriginal; }
            set { _templateItemURIOriginal = value; }
        }

        /// <summary>
        /// RecordId property.
        /// </summary>
        [DataMember]
        public string RecordId
        {
            get { return _recordId; }
            set { _recordId = value; }
        }

        #region IEquatable<ImportTemplateItemResponse> Implementation

        /// <summary>
        /// IEquatable[T].Equals(T) implementation
        /// </summary>
        public bool Equals(ImportTemplateItemResponse other)
        {
            return Equals((Object)other);
        }

        /// <summary>
        /// Internal instance comparer. 
        /// <param name="other">Other object to compare against.  Must be non-null</param>
        /// </summary>
        protected bool IsEquals(ImportTemplateItemResponse other)
        {
            return ObjectTools.Equals(_templateItemURI, other._templateItemURI)
                && ObjectTools.Equals(_responseStatus, other._responseStatus)
                && ObjectTools.Equals(_saveStatus, other._saveStatus)
                && ObjectTools.Equals(_responseXml, other._responseXml)
                && ObjectTools.Equals(_templateItemURIOriginal, other._templateItemURIOriginal)
                && ObjectTools.Equals(_recordId, other._recordId)
            ;
        }

        /// <summary>
        /// Ovewritten Equals() method
        /// </summary>
        public override bool Equals(object obj)
        {
            ImportTemplateItemResponse h = obj as ImportTemplateItemResponse;
            return h != null && IsEquals(h);
        }

        /// <summary>
        /// Overwritten GetHashCode() method
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_templateItemURI)
                + ObjectTools.GetHashCode(_responseStatus)
                + ObjectTools.GetHashCode(_saveStatus)
                + ObjectTools.GetHashCode(_responseXml)
                + ObjectTools.GetHashCode(_templateItemURIOriginal)
                + ObjectTools.GetHashCode(_recordId)
            ;
        }

        #endregion IEquatable<ImportTemplateItemResponse> implementation

        #region Cloning/Applying
        /// <summary>
        /// Copies all fields from the other item.
        /// </summary>
        /// <param name="other">Item to copy from.  Must be non-null</param>
        public void Apply(ImportTemplateItemResponse other)
        {
            _templateItemURI = other._templateItemURI;
            _responseStatus = other._responseStatus;
            _saveStatus = other._saveStatus;
            _responseXml = other._responseXml;
            _templateItemURIOriginal = other._templateItemURIOriginal;
            _recordId = other._recordId; 
        }
        public void ApplyNonNulls(ImportTemplateItemResponse other)
        {
            if (!Object.Equals(other._templateItemURI, null))
            {
                _templateItemURI = other._templateItemURI;
            }
            if (!Object.Equals(other._responseStatus, null))
            {
                _responseStatus = other._responseStatus;
            }
            if (!Object.Equals(other._saveStatus, null))
            {
                _saveStatus = other._saveStatus;
            }
            if (!Object.Equals(other._responseXml, null))
            {
                _responseXml = other._responseXml;
            }
            if (!Object.Equals(other._templateItemURIOriginal, null))
            {
                _templateItemURIOriginal = other._templateItemURIOriginal;
            }
            if (!Object.Equals(other._recordId, null))
            {
                _recordId = other._recordId;
            }
        }
        /// <summary>
        /// Type-safe clone method.  A wrapper for the constructor.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ImportTemplateItemResponse(this);
        }
        /// <summary>
        /// Type safe clone method.
        /// </summary>
        public ImportTemplateItemResponse Clone()
        {
            return (ImportTemplateItemResponse)MakeClone();
        }
        /// <summary>
        /// Interface clone method.
        /// </summary>
        object ICloneable.Clone()
        {
            return MakeClone();
        }
        #endregion

    }
}
