using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Crm.Contracts.TemplateManagement
{
    /// <summary>
    /// MatchupTemplateItemResponse is the response object for the MatchupTemplateItem() method and returns the URI of the matched template item.
    /// </summary>
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    [DataContract(Namespace = "http://schema.vendor.example/vendor.eight/data")]
    public class MatchupTemplateItemResponse : IEquatable<MatchupTemplateItemResponse>, ICloneable
    {
        string _templateItemURI;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MatchupTemplateItemResponse()
        {
        }

        /// <summary>
        /// Fully initializing constructor
        /// </summary>
        public MatchupTemplateItemResponse(string templateItemURI)
        {
            _templateItemURI = templateItemURI;
        }

        /// <summary>
        /// Clone constructor.  Performs a "deep" clone.  
        /// <param name="toClone">Caller's clone source. Can't be null. Instance of type <see cref="MatchupTemplateItemResponse"/>.</param>
        /// </summary>
        public MatchupTemplateItemResponse(MatchupTemplateItemResponse toClone)
        {
            _templateItemURI = ObjectTools.Clone(toClone._templateItemURI);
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

        #region IEquatable<MatchupTemplateItemResponse> Implementation

        /// <summary>
        /// IEquatable[T].Equals(T) implementation
        /// </summary>
        public bool Equals(MatchupTemplateItemResponse other)
        {
            return Equals((Object)other);
        }

        /// <summary>
        /// Internal instance comparer. 
        /// <param name="other">Other object to compare against.  Must be non-null</param>
        /// </summary>
        protected bool IsEquals(MatchupTemplateItemResponse other)
        {
            return ObjectTools.Equals(_templateItemURI, other._templateItemURI);
        }

        /// <summary>
        /// Ovewritten Equals() method
        /// </summary>
        public override bool Equals(object obj)
        {
            MatchupTemplateItemResponse h = obj as MatchupTemplateItemResponse;
            return h != null && IsEquals(h);
        }

        /// <summary>
        /// Overwritten GetHashCode() method
        /// </summary>
        public override int GetHashCode()
        {
            return ObjectTools.GetHashCode(_templateItemURI);
        }

        #endregion IEquatable<MatchupTemplateItemResponse> implementation

        #region Cloning/Applying
        /// <summary>
        /// Copies all fields from the other item.
        /// </summary>
        /// <param name="other">Item to copy from.  Must be non-null</param>
        public void Apply(MatchupTemplateItemResponse other)
        {
            _templateItemURI = other._templateItemURI;
        }
        public void ApplyNonNulls(MatchupTemplateItemResponse other)
        {
            if (!Object.Equals(other._templateItemURI, null))
            {
                _templateItemURI = other._templateItemURI;
            }
        }
        /// <summary>
        /// Type-safe clone method.  A wrapper for the constructor.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new MatchupTemplateItemResponse(this);
        }
        /// <summary>
        /// Type safe clone method.
        /// </summary>
        public MatchupTemplateItemResponse Clone()
        {
            return (MatchupTemplateItemResponse)MakeClone();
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
