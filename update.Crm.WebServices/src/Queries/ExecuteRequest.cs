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
    public class ExecuteRequest : IEquatable<ExecuteRequest>, ICloneable
    {
        string _statement;
        QueryExecutionParameters _executionParameters;
    
        public ExecuteRequest()
        {
        }     
        
        public ExecuteRequest(
            string  statement, 
            QueryExecutionParameters  executionParameters)
        {
            _statement = statement;
            _executionParameters = executionParameters;
        }
    
        public ExecuteRequest(ExecuteRequest toClone)
        {
            _statement = ObjectTools.Clone(toClone._statement);
            _executionParameters = ObjectTools.Clone(toClone._executionParameters);
        }
    
        [DataMember]
        public string Statement
        {
            get { return _statement; }
            set { _statement = value; }
        }
        
        [DataMember]
        public QueryExecutionParameters ExecutionParameters
        {
            get { return _executionParameters; }
            set { _executionParameters = value; }
        }
        
        public bool Equals(ExecuteRequest other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ExecuteRequest other)
        {
            return
                ObjectTools.Equals(_statement, other._statement) &&
                ObjectTools.Equals(_executionParameters, other._executionParameters);
        }
        
        public override bool Equals(object obj)
        {
            ExecuteRequest other = obj as ExecuteRequest;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_statement) +
                ObjectTools.GetHashCode(_executionParameters);
        }
        
        public void Apply(ExecuteRequest other)
        {
            _statement = other._statement;
            _executionParameters = other._executionParameters;
        }
        
        public void ApplyNonNulls(ExecuteRequest other)
        {
            if (!object.Equals(other._statement, null)) _statement = other._statement;
            if (!object.Equals(other._executionParameters, null)) _executionParameters = other._executionParameters;
        }
        
        protected virtual object MakeClone()
        {
            return new ExecuteRequest(this);
        }
        
        public ExecuteRequest Clone()
        {
            return (ExecuteRequest) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
