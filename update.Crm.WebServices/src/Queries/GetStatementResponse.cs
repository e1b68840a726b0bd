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
    public class GetStatementResponse : IEquatable<GetStatementResponse>, ICloneable
    {
        QueryStatement _statement;
    
        public GetStatementResponse()
        {
        }     
        
        public GetStatementResponse(
            QueryStatement  statement)
        {
            _statement = statement;
        }
    
        public GetStatementResponse(GetStatementResponse toClone)
        {
            _statement = ObjectTools.Clone(toClone._statement);
        }
    
        [DataMember]
        public QueryStatement Statement
        {
            get { return _statement; }
            set { _statement = value; }
        }
        
        public bool Equals(GetStatementResponse other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(GetStatementResponse other)
        {
            return
                ObjectTools.Equals(_statement, other._statement);
        }
        
        public override bool Equals(object obj)
        {
            GetStatementResponse other = obj as GetStatementResponse;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_statement);
        }
        
        public void Apply(GetStatementResponse other)
        {
            _statement = other._statement;
        }
        
        public void ApplyNonNulls(GetStatementResponse other)
        {
            if (!object.Equals(other._statement, null)) _statement = other._statement;
        }
        
        protected virtual object MakeClone()
        {
            return new GetStatementResponse(this);
        }
        
        public GetStatementResponse Clone()
        {
            return (GetStatementResponse) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
