using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// MatchupTemplateItemRequest is the request object for the MatchupTemplateItem() method.  An XML template item is passed in that will be used to update the target data.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace = "http://schema.vendor.example/vendor.eight/data")]
    public class MatchupTemplateItemRequest : IEquatable<MatchupTemplateItemRequest>, ICloneable
    {
        string _templateItemURI;
        string _templateItemXml;
        string[] _linkURI;
        bool _keepStationNumber;
        bool _useCoreIds;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MatchupTemplateItemRequest()
        {
        }

        /// <summary>
        /// Fully initializing constructor
        /// </summary>
        public MatchupTemplateItemRequest(string templateItemURI,
                                          string templateItemXml,
                                          string[] linkURI,
                                          bool keepStationNumber,
                                          bool useCoreIds)
        {
            _templateItemURI = templateItemURI;
            _templateItemXml = templateItemXml;
            _linkURI = linkURI;
            _keepStationNumber = keepStationNumber;
            _useCoreIds = useCoreIds;
        }

        /// <summary>
        /// Clone constructor.  Performs a "deep" clone.  
        /// <param name="toClone">Caller's clone source. Can't be null. Instance of type <see cref="MatchupTemplateItemRequest"/>.</param>
        /// </summary>
        public MatchupTemplateItemRequest(MatchupTemplateItemRequest toClone)
        {
            _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
            _templateItemXml = ObjectTools.Clone(toClone._templateItemXml);
            _linkURI = ObjectTools.Clone(toClone._linkURI, ObjectTools.Clone);
            _keepStationNumber = ObjectTools.Clone(toClone._keepStationNumber);
            _useCoreIds = ObjectTools.Clone(toClone._useCoreIds);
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
        /// List of all source links' URIs
        /// </summary>
        [DataMember]
        public string[] LinkURI
        {
            get { return _linkURI; }
            set { _linkURI = value; }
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
        /// Flag to indicate if we should we update to use coreids from templates
        /// </summary>
        [DataMember]
        public bool UseCoreIds
        {
            get { return _useCoreIds; }
            set { _useCoreIds = value; }
        }

        #region IEquatable<MatchupTemplateItemRequest> Implementation

        /// <summary>
        /// IEquatable[T].Equals(T) implementation
        /// </summary>
        public bool Equals(MatchupTemplateItemRequest other)
        {
            return Equals((Object)other);
        }

        /// <summary>
        /// Internal instance comparer. 
        /// <param name="other">Other object to compare against.  Must be non-null</param>
        /// </summary>
        protected bool IsEquals(MatchupTemplateItemRequest other)
        {
            return ObjectTools.Equals(_templateItemURI, other._templateItemURI)
                && ObjectTools.Equals(_templateItemXml, other._templateItemXml)
                && ObjectTools.Equals(_linkURI, other._linkURI, ObjectTools.Equals)
                && ObjectTools.Equals(_keepStationNumber, other._keepStationNumber)
                && ObjectTools.Equals(_useCoreIds, other._useCoreIds)
            ;
        }

        /// <summary>
        /// Ovewritten Equals() method
        /// </summary>
        public override bool Equals(object obj)
        {
            MatchupTemplateItemRequest h = obj as MatchupTemplateItemRequest;
            return h != null && IsEquals(h);
        }

        /// <summary>
        /// Overwritten GetHashCode() method
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_templateItemURI)
                + ObjectTools.GetHashCode(_templateItemXml)
                + ObjectTools.GetHashCode(_linkURI, ObjectTools.GetHashCode)
                + ObjectTools.GetHashCode(_keepStationNumber)
                + ObjectTools.GetHashCode(_useCoreIds)
            ;
        }

        #endregion IEquatable<MatchupTemplateItemRequest> implementation

        #region Cloning/Applying
        /// <summary>
        /// Copies all fields from the other item.
        /// </summary>
        /// <param name="other">Item to copy from.  Must be non-null</param>
        public void Apply(MatchupTemplateItemRequest other)
        {
            _templateItemURI = other._templateItemURI;
            _templateItemXml = other._templateItemXml;
            _linkURI = other._linkURI;
            _keepStationNumber = other._keepStationNumber;
            _useCoreIds = other._useCoreIds; 
        }
        public void ApplyNonNulls(MatchupTemplateItemRequest other)
        {
            if (!Object.Equals(other._templateItemURI, null))
            {
                _templateItemURI = other._templateItemURI;
            }
            if (!Object.Equals(other._templateItemXml, null))
            {
                _templateItemXml = other._templateItemXml;
            }
            if (!Object.Equals(other._linkURI, null))
            {
                _linkURI = other._linkURI;
            }
            _keepStationNumber = other._keepStationNumber;
            _useCoreIds = other._useCoreIds; 
        }
        /// <summary>
        /// Type-safe clone method.  A wrapper for the constructor.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new MatchupTemplateItemRequest(this);
        }
        /// <summary>
        /// Type safe clone method.
        /// </summary>
        public MatchupTemplateItemRequest Clone()
        {
            return (MatchupTemplateItemRequest)MakeClone();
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
