using System.Runtime.Serialization;

using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;

namespace update.Crm.WebServices.Queries
{
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class GetStatementByNameRequest : IEquatable<GetStatementByNameRequest>, ICloneable
    {
        string _uri;
    
        public GetStatementByNameRequest()
        {
        }     
        
        public GetStatementByNameRequest(
            string  uri)
        {
            _uri = uri;
        }
    
        public GetStatementByNameRequest(GetStatementByNameRequest toClone)
        {
            _uri = ObjectTools.Clone(toClone._uri);
        }
    
        [DataMember]
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
        
        public bool Equals(GetStatementByNameRequest other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(GetStatementByNameRequest other)
        {
            return
                ObjectTools.Equals(_uri, other._uri);
        }
        
        public override bool Equals(object obj)
        {
            GetStatementByNameRequest other = obj as GetStatementByNameRequest;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_uri);
        }
        
        public void Apply(GetStatementByNameRequest other)
        {
            _uri = other._uri;
        }
        
        public void ApplyNonNulls(GetStatementByNameRequest other)
        {
            if (!object.Equals(other._uri, null)) _uri = other._uri;
        }
        
        protected virtual object MakeClone()
        {
            return new GetStatementByNameRequest(this);
        }
        
        public GetStatementByNameRequest Clone()
        {
            return (GetStatementByNameRequest) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
