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
    public class ExecuteByNameRequest : IEquatable<ExecuteByNameRequest>, ICloneable
    {
        string _uri;
        QueryExecutionParameters _executionParameters;
    
        public ExecuteByNameRequest()
        {
        }     
        
        public ExecuteByNameRequest(
            string  uri, 
            QueryExecutionParameters  executionParameters)
        {
            _uri = uri;
            _executionParameters = executionParameters;
        }
    
        public ExecuteByNameRequest(ExecuteByNameRequest toClone)
        {
            _uri = ObjectTools.Clone(toClone._uri);
            _executionParameters = ObjectTools.Clone(toClone._executionParameters);
        }
    
        [DataMember]
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
        
        [DataMember]
        public QueryExecutionParameters ExecutionParameters
        {
            get { return _executionParameters; }
            set { _executionParameters = value; }
        }
        
        public bool Equals(ExecuteByNameRequest other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ExecuteByNameRequest other)
        {
            return
                ObjectTools.Equals(_uri, other._uri) &&
                ObjectTools.Equals(_executionParameters, other._executionParameters);
        }
        
        public override bool Equals(object obj)
        {
            ExecuteByNameRequest other = obj as ExecuteByNameRequest;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_uri) +
                ObjectTools.GetHashCode(_executionParameters);
        }
        
        public void Apply(ExecuteByNameRequest other)
        {
            _uri = other._uri;
            _executionParameters = other._executionParameters;
        }
        
        public void ApplyNonNulls(ExecuteByNameRequest other)
        {
            if (!object.Equals(other._uri, null)) _uri = other._uri;
            if (!object.Equals(other._executionParameters, null)) _executionParameters = other._executionParameters;
        }
        
        protected virtual object MakeClone()
        {
            return new ExecuteByNameRequest(this);
        }
        
        public ExecuteByNameRequest Clone()
        {
            return (ExecuteByNameRequest) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
