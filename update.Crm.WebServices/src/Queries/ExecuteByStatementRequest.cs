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
    public class ExecuteByStatementRequest : IEquatable<ExecuteByStatementRequest>, ICloneable
    {
        QueryStatement _statement;
        QueryExecutionParameters _executionParameters;
    
        public ExecuteByStatementRequest()
        {
        }     
        
        public ExecuteByStatementRequest(
            QueryStatement  statement, 
            QueryExecutionParameters  executionParameters)
        {
            _statement = statement;
            _executionParameters = executionParameters;
        }
    
        public ExecuteByStatementRequest(ExecuteByStatementRequest toClone)
        {
            _statement = ObjectTools.Clone(toClone._statement);
            _executionParameters = ObjectTools.Clone(toClone._executionParameters);
        }
    
        [DataMember]
        public QueryStatement Statement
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
        
        public bool Equals(ExecuteByStatementRequest other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ExecuteByStatementRequest other)
        {
            return
                ObjectTools.Equals(_statement, other._statement) &&
                ObjectTools.Equals(_executionParameters, other._executionParameters);
        }
        
        public override bool Equals(object obj)
        {
            ExecuteByStatementRequest other = obj as ExecuteByStatementRequest;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_statement) +
                ObjectTools.GetHashCode(_executionParameters);
        }
        
        public void Apply(ExecuteByStatementRequest other)
        {
            _statement = other._statement;
            _executionParameters = other._executionParameters;
        }
        
        public void ApplyNonNulls(ExecuteByStatementRequest other)
        {
            if (!object.Equals(other._statement, null)) _statement = other._statement;
            if (!object.Equals(other._executionParameters, null)) _executionParameters = other._executionParameters;
        }
        
        protected virtual object MakeClone()
        {
            return new ExecuteByStatementRequest(this);
        }
        
        public ExecuteByStatementRequest Clone()
        {
            return (ExecuteByStatementRequest) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
