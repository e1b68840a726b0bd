using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// ImportTemplateItemRequest is the request object for the ImportTemplateItem() method.  An XML string is passed in that can contain sections or topics.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace = "http://schema.vendor.example/vendor.eight/data")]
    public class ImportTemplateItemRequest : IEquatable<ImportTemplateItemRequest>, ICloneable
    {
        string _templateItemURI;
        string _templateItemXml;
        bool _previouslyImported;
        string[] _linkURI;
        bool _keepDesignerTempTables;
        string _parentTemplateItemURI;
        string _previousTextRecordId;
        string _newTextRecordId;
        bool _keepStationNumber;
        bool _useCoreIds;
        int _sourceStationNumber;
        bool _previouslyIgnored;
        bool _packagePreviouslyImported;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ImportTemplateItemRequest()
        {
        }

        /// <summary>
        /// Fully initializing constructor
        /// </summary>
        public ImportTemplateItemRequest(string templateItemURI,
                                         string templateItemXml,
                                         bool previouslyImported,
                                         string[] linkURI,
                                         bool keepDesignerTempTables,
                                         string parentTemplateItemURI,
                                         string previousTextRecordId,
                                         string newTextRecordId,
                                         bool keepStationNumber,
                                         bool useCoreIds,
                                         int sourceStationNumber,
                                         bool previouslyIgnored,
                                         bool packagePreviouslyImported)
        {
            _templateItemURI = templateItemURI;
            _templateItemXml = templateItemXml;
            _previouslyImported = previouslyImported;
            _linkURI = linkURI;
            _keepDesignerTempTables = keepDesignerTempTables;
            _parentTemplateItemURI = parentTemplateItemURI;
            _previousTextRecordId = previousTextRecordId;
            _newTextRecordId = newTextRecordId;
            _keepStationNumber = keepStationNumber;
            _useCoreIds = useCoreIds;
            _sourceStationNumber = sourceStationNumber;
            _previouslyIgnored = previouslyIgnored;
            _packagePreviouslyImported = packagePreviouslyImported;
        }

        /// <summary>
        /// Clone constructor.  Performs a "deep" clone.  
        /// <param name="toClone">Caller's clone source. Can't be null. Instance of type <see cref="ImportTemplateItemRequest"/>.</param>
        /// </summary>
        public ImportTemplateItemRequest(ImportTemplateItemRequest toClone)
        {
            _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
            _templateItemXml = ObjectTools.Clone(toClone._templateItemXml);
            _previouslyImported = ObjectTools.Clone(toClone._previouslyImported);
            _linkURI = ObjectTools.Clone(toClone._linkURI, ObjectTools.Clone);
            _keepDesignerTempTables = ObjectTools.Clone(toClone._keepDesignerTempTables);
            _parentTemplateItemURI = ObjectTools.Clone(toClone._parentTemplateItemURI);
            _previousTextRecordId = ObjectTools.Clone(toClone._previousTextRecordId);
            _newTextRecordId = ObjectTools.Clone(toClone._newTextRecordId);
            _keepStationNumber = ObjectTools.Clone(toClone._keepStationNumber);
            _useCoreIds = ObjectTools.Clone(toClone._useCoreIds);
            _sourceStationNumber = ObjectTools.Clone(toClone._sourceStationNumber);
            _previouslyIgnored = ObjectTools.Clone(toClone._previouslyIgnored);
            _packagePreviouslyImported = ObjectTools.Clone(toClone._packagePreviouslyImported);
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
        /// TemplateItemXml property.
        /// </summary>
        [DataMember]
        public string TemplateItemXml
        {
            get { return _templateItemXml; }
            set { _templateItemXml = value; }
        }

        /// <summary>
        /// Indicates whether the source item was previously imported
        /// </summary>
        [DataMember]
        public bool PreviouslyImported
        {
            get { return _previouslyImported; }
            set { _previouslyImported = value; }
        }

        /// <summary>
        /// List of all source links' URIs
        /// </summary>
        [DataMember]
        public string[] LinkURI
        {
            get { return _linkURI; }
            set { _linkURI = value; }
        }

        /// <summary>
        /// Indicates whether to keep or delete designer temp tables  
        /// </summary>
        [DataMember]
        public bool KeepDesignerTempTables
        {
            get { return _keepDesignerTempTables; }
            set { _keepDesignerTempTables = value; }
        }

        /// <summary>
        /// Parent ID of item being imported
        /// </summary>
        [DataMember]
        public string ParentTemplateItemURI
        {
            get { return _parentTemplateItemURI; }
            set { _parentTemplateItemURI = value; }
        }

        /// <summary>
        /// PreviousTextRecordId property.
        /// </summary>
        [DataMember]
        public string PreviousTextRecordId
        {
            get { return _previousTextRecordId; }
            set { _previousTextRecordId = value; }
        }

        /// <summary>
        /// NewTextRecordId property.
        /// </summary>
        [DataMember]
        public string NewTextRecordId
        {
            get { return _newTextRecordId; }
            set { _newTextRecordId = value; }
        }

        /// <summary>
        /// KeepStationNumber flag to be used when changing template item URIs
        /// </summary>
        [DataMember]
        public bool KeepStationNumber
        {
            get { return _keepStationNumber; }
            set { _keepStationNumber = value; }
        }

        /// <summary>
        /// Flag to indicate if we should we update to use coreids from templates station
        /// </summary>
        [DataMember]
        public bool UseCoreIds
        {
            get { return _useCoreIds; }
            set { _useCoreIds = value; }
        }

        /// <summary>
        /// Station number of the source database.  This is retrieved from the database 
        /// when creating the request.
        /// </summary>
        [DataMember]
        public int SourceStationNumber
        {
            get { return _sourceStationNumber; }
            set { _sourceStationNumber = value; }
        }

        /// <summary>
        /// Indicates whether the source item had been previously ignored
        /// </summary>
        [DataMember]
        public bool PreviouslyIgnored
        {
            get { return _previouslyIgnored; }
            set { _previouslyIgnored = value; }
        }

        /// <summary>
        /// indicates whether to treat this as the first topic encountered in a package being 
        ///imported and already previously imported
        /// </summary>
        [DataMember]
        public bool PackagePreviouslyImported
        {
            get { return _packagePreviouslyImported; }
            set { _packagePreviouslyImported = value; }
        }

        #region IEquatable<ImportTemplateItemRequest> Implementation

        /// <summary>
        /// IEquatable[T].Equals(T) implementation
        /// </summary>
        public bool Equals(ImportTemplateItemRequest other)
        {
            return Equals((Object)other);
        }

        /// <summary>
        /// Internal instance comparer. 
        /// <param name="other">Other object to compare against.  Must be non-null</param>
        /// </summary>
        protected bool IsEquals(ImportTemplateItemRequest other)
        {
            return ObjectTools.Equals(_templateItemURI, other._templateItemURI)
                && ObjectTools.Equals(_templateItemXml, other._templateItemXml)
                && ObjectTools.Equals(_previouslyImported, other._previouslyImported)
                && ObjectTools.Equals(_linkURI, other._linkURI, ObjectTools.Equals)
                && ObjectTools.Equals(_keepDesignerTempTables, other._keepDesignerTempTables)
                && ObjectTools.Equals(_parentTemplateItemURI, other._parentTemplateItemURI)
                && ObjectTools.Equals(_previousTextRecordId, other._previousTextRecordId)
                && ObjectTools.Equals(_newTextRecordId, other._newTextRecordId)
                && ObjectTools.Equals(_keepStationNumber, other._keepStationNumber)
                && ObjectTools.Equals(_useCoreIds, other._useCoreIds)
                && ObjectTools.Equals(_sourceStationNumber, other._sourceStationNumber)
                && ObjectTools.Equals(_previouslyIgnored, other._previouslyIgnored)
                && ObjectTools.Equals(_packagePreviouslyImported, other._packagePreviouslyImported)
            ;
        }

        /// <summary>
        /// Ovewritten Equals() method
        /// </summary>
        public override bool Equals(object obj)
        {
            ImportTemplateItemRequest h = obj as ImportTemplateItemRequest;
            return h != null && IsEquals(h);
        }

        /// <summary>
        /// Overwritten GetHashCode() method
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_templateItemURI)
                + ObjectTools.GetHashCode(_templateItemXml)
                + ObjectTools.GetHashCode(_previouslyImported)
                + ObjectTools.GetHashCode(_linkURI, ObjectTools.GetHashCode)
                + ObjectTools.GetHashCode(_keepDesignerTempTables)
                + ObjectTools.GetHashCode(_parentTemplateItemURI)
                + ObjectTools.GetHashCode(_previousTextRecordId)
                + ObjectTools.GetHashCode(_newTextRecordId)
                + ObjectTools.GetHashCode(_keepStationNumber)
                + ObjectTools.GetHashCode(_useCoreIds)
                + ObjectTools.GetHashCode(_sourceStationNumber)
                + ObjectTools.GetHashCode(_previouslyIgnored)
                + ObjectTools.GetHashCode(_packagePreviouslyImported)
            ;
        }

        #endregion IEquatable<ImportTemplateItemRequest> implementation

        #region Cloning/Applying
        /// <summary>
        /// Copies all fields from the other item.
        /// </summary>
        /// <param name="other">Item to copy from.  Must be non-null</param>
        public void Apply(ImportTemplateItemRequest other)
        {
            _templateItemURI = other._templateItemURI;
            _templateItemXml = other._templateItemXml;
            _previouslyImported = other._previouslyImported;
            _linkURI = other._linkURI;
            _keepDesignerTempTables = other._keepDesignerTempTables;
            _parentTemplateItemURI = other._parentTemplateItemURI;
            _previousTextRecordId = other._previousTextRecordId;
            _newTextRecordId = other._newTextRecordId;
            _keepStationNumber = other._keepStationNumber;
            _useCoreIds = other._useCoreIds;
            _sourceStationNumber = other._sourceStationNumber;
            _previouslyIgnored = other._previouslyIgnored;
            _packagePreviouslyImported = other._packagePreviouslyImported; 
        }
        public void ApplyNonNulls(ImportTemplateItemRequest other)
        {
            if (!Object.Equals(other._templateItemURI, null))
            {
                _templateItemURI = other._templateItemURI;
            }
            if (!Object.Equals(other._templateItemXml, null))
            {
                _templateItemXml = other._templateItemXml;
            }
            _previouslyImported = other._previouslyImported;
            if (!Object.Equals(other._linkURI, null))
            {
                _linkURI = other._linkURI;
            }
            _keepDesignerTempTables = other._keepDesignerTempTables;
            if (!Object.Equals(other._parentTemplateItemURI, null))
            {
                _parentTemplateItemURI = other._parentTemplateItemURI;
            }
            if (!Object.Equals(other._previousTextRecordId, null))
            {
                _previousTextRecordId = other._previousTextRecordId;
            }
            if (!Object.Equals(other._newTextRecordId, null))
            {
                _newTextRecordId = other._newTextRecordId;
            }
            _keepStationNumber = other._keepStationNumber;
            _useCoreIds = other._useCoreIds;
            _sourceStationNumber = other._sourceStationNumber;
            _previouslyIgnored = other._previouslyIgnored;
            _packagePreviouslyImported = other._packagePreviouslyImported; 
        }
        /// <summary>
        /// Type-safe clone method.  A wrapper for the constructor.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ImportTemplateItemRequest(this);
        }
        /// <summary>
        /// Type safe clone method.
        /// </summary>
        public ImportTemplateItemRequest Clone()
        {
            return (ImportTemplateItemRequest)MakeClone();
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
