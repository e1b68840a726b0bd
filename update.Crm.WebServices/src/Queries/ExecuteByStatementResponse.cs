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
    public class ExecuteByStatementResponse : IEquatable<ExecuteByStatementResponse>, ICloneable
    {
        QueryResultSet _resultSet;
    
        public ExecuteByStatementResponse()
        {
        }     
        
        public ExecuteByStatementResponse(
            QueryResultSet  resultSet)
        {
            _resultSet = resultSet;
        }
    
        public ExecuteByStatementResponse(ExecuteByStatementResponse toClone)
        {
            _resultSet = ObjectTools.Clone(toClone._resultSet);
        }
    
        [DataMember]
        public QueryResultSet ResultSet
        {
            get { return _resultSet; }
            set { _resultSet = value; }
        }
        
        public bool Equals(ExecuteByStatementResponse other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ExecuteByStatementResponse other)
        {
            return
                ObjectTools.Equals(_resultSet, other._resultSet);
        }
        
        public override bool Equals(object obj)
        {
            ExecuteByStatementResponse other = obj as ExecuteByStatementResponse;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_resultSet);
        }
        
        public void Apply(ExecuteByStatementResponse other)
        {
            _resultSet = other._resultSet;
        }
        
        public void ApplyNonNulls(ExecuteByStatementResponse other)
        {
            if (!object.Equals(other._resultSet, null)) _resultSet = other._resultSet;
        }
        
        protected virtual object MakeClone()
        {
            return new ExecuteByStatementResponse(this);
        }
        
        public ExecuteByStatementResponse Clone()
        {
            return (ExecuteByStatementResponse) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
