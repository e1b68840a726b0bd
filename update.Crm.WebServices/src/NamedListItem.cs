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
    public class NamedListItem : IEquatable<NamedListItem>, ICloneable
    {
        string _uri;
        string _name;
        DateTime _newUtc;
        DateTime _updUtc;
        string _userName;
    
        public NamedListItem()
        {
        }     
        
        public NamedListItem(
            string  uri, 
            string  name, 
            DateTime  newUtc, 
            DateTime  updUtc, 
            string  userName)
        {
            _uri = uri;
            _name = name;
            _newUtc = newUtc;
            _updUtc = updUtc;
            _userName = userName;
        }
    
        public NamedListItem(NamedListItem toClone)
        {
            _uri = ObjectTools.Clone(toClone._uri);
            _name = ObjectTools.Clone(toClone._name);
            _newUtc = ObjectTools.Clone(toClone._newUtc);
            _updUtc = ObjectTools.Clone(toClone._updUtc);
            _userName = ObjectTools.Clone(toClone._userName);
        }
    
        [DataMember]
        public string Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }
        
        [DataMember]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        [DataMember]
        public DateTime NewUtc
        {
            get { return _newUtc; }
            set { _newUtc = value; }
        }
        
        [DataMember]
        public DateTime UpdUtc
        {
            get { return _updUtc; }
            set { _updUtc = value; }
        }
        
        [DataMember]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        
        public bool Equals(NamedListItem other)
        {
            return Equals((object) other);
        }
        
        protected bool IsEquals(NamedListItem other)
        {
            return
                ObjectTools.Equals(_uri, other._uri) &&
                ObjectTools.Equals(_name, other._name) &&
                ObjectTools.Equals(_newUtc, other._newUtc) &&
                ObjectTools.Equals(_updUtc, other._updUtc) &&
                ObjectTools.Equals(_userName, other._userName);
        }
        
        public override bool Equals(object obj)
        {
            NamedListItem other = obj as NamedListItem;
            return (other != null) && IsEquals(other);
        }
        
        public override int GetHashCode()
        {
            return
                ObjectTools.GetHashCode(_uri) +
                ObjectTools.GetHashCode(_name) +
                ObjectTools.GetHashCode(_newUtc) +
                ObjectTools.GetHashCode(_updUtc) +
                ObjectTools.GetHashCode(_userName);
        }
        
        public void Apply(NamedListItem other)
        {
            _uri = other._uri;
            _name = other._name;
            _newUtc = other._newUtc;
            _updUtc = other._updUtc;
            _userName = other._userName;
        }
        
        public void ApplyNonNulls(NamedListItem other)
        {
            if (!object.Equals(other._uri, null)) _uri = other._uri;
            if (!object.Equals(other._name, null)) _name = other._name;
            _newUtc = other._newUtc;
            _updUtc = other._updUtc;
            if (!object.Equals(other._userName, null)) _userName = other._userName;
        }
        
        protected virtual object MakeClone()
        {
            return new NamedListItem(this);
        }
        
        public NamedListItem Clone()
        {
            return (NamedListItem) MakeClone();
        }
        
        object ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}
