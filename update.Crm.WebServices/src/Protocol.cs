using System.Runtime.Serialization;

using System.Diagnostics.CodeAnalysis;

using update.Lib.Contracts;
using System;
using System.CodeDom.Compiler;

namespace update.Crm.WebServices
{
    [DataContract(Namespace="http://schema.vendor.example/eight/data")]
    [ExcludeFromCodeCoverage]
    [GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class Protocol : IEquatable<Protocol>, ICloneable
    {
        int _lineCount;
        string[] _lines;
        bool _success;
    
        public Protocol()
        {
        }     
        
        public Protocol(
            int  lineCount, 
            string[]  lines, 
            bool  success)
        {
            _lineCount = lineCount;
            _lines = lines;
            _success = success;
        }
    
        public Protocol(Protocol toClone)
        {
            _lineCount = ObjectTools.Clone(toClone._lineCount);
            _lines = ObjectTools.Clone(toClone._lines, ObjectTools.Clone);
            _success = ObjectTools.Clone(toClone._success);
        }
    
        [DataMember]
        public int LineCount
        {
            get { return _lineCount; }
            set { _lineCount = value; }
        }
        
        [DataMember]
        public string[] Lines
        {
            get { return _lines; }
            set { _lines = value; }
        }
        
        [DataMember]
        public bool Success
        {
            get { return _success; }
            set { _success = value; }
        }
        
        public bool Equals(Protocol other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(Protocol other)
        {
            return
                ObjectTools.Equals(_lineCount, other._lineCount) &&
                ObjectTools.Equals(_lines, other._lines, ObjectTools.Equals) &&
                ObjectTools.Equals(_success, other._success);
        }
        
        public override bool Equals(object obj)
        {
            Protocol other = obj as Protocol;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_lineCount) +
                ObjectTools.GetHashCode(_lines, ObjectTools.GetHashCode) +
                ObjectTools.GetHashCode(_success);
        }
        
        public void Apply(Protocol other)
        {
            _lineCount = other._lineCount;
            _lines = other._lines;
            _success = other._success;
        }
        
        public void ApplyNonNulls(Protocol other)
        {
            _lineCount = other._lineCount;
            if (!object.Equals(other._lines, null)) _lines = other._lines;
            _success = other._success;
        }
        
        protected virtual object MakeClone()
        {
            return new Protocol(this);
        }
        
        public Protocol Clone()
        {
            return (Protocol) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
