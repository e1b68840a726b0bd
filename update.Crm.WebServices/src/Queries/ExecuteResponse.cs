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
    public class ExecuteResponse : IEquatable<ExecuteResponse>, ICloneable
    {
        QueryResultSet _resultSet;
    
        public ExecuteResponse()
        {
        }     
        
        public ExecuteResponse(
            QueryResultSet  resultSet)
        {
            _resultSet = resultSet;
        }
    
        public ExecuteResponse(ExecuteResponse toClone)
        {
            _resultSet = ObjectTools.Clone(toClone._resultSet);
        }
    
        [DataMember]
        public QueryResultSet ResultSet
        {
            get { return _resultSet; }
            set { _resultSet = value; }
        }
        
        public bool Equals(ExecuteResponse other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(ExecuteResponse other)
        {
            return
                ObjectTools.Equals(_resultSet, other._resultSet);
        }
        
        public override bool Equals(object obj)
        {
            ExecuteResponse other = obj as ExecuteResponse;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_resultSet);
        }
        
        public void Apply(ExecuteResponse other)
        {
            _resultSet = other._resultSet;
        }
        
        public void ApplyNonNulls(ExecuteResponse other)
        {
            if (!object.Equals(other._resultSet, null)) _resultSet = other._resultSet;
        }
        
        protected virtual object MakeClone()
        {
            return new ExecuteResponse(this);
        }
        
        public ExecuteResponse Clone()
        {
            return (ExecuteResponse) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
