using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllExpandDefinitionsResponse : IEquatable<AllExpandDefinitionsResponse>, ICloneable {

        private Expand[] _expandDefinitions;

        public AllExpandDefinitionsResponse() { }

        public AllExpandDefinitionsResponse(Expand[] expandDefinitions)
        {
            this._expandDefinitions = expandDefinitions;
        }

        public AllExpandDefinitionsResponse(AllExpandDefinitionsResponse toClone)
        {
            this._expandDefinitions = ObjectTools.Clone<Expand>( toClone._expandDefinitions, delegate(Expand p) { return ObjectTools.Clone<Expand>( p ); });
        }

        [DataMember]
        public Expand[] ExpandDefinitions
        {
            get { return _expandDefinitions; }
            set { _expandDefinitions = value; }
        }

        #region clone and equals

        public bool Equals(AllExpandDefinitionsResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllExpandDefinitionsResponse other)
        {
            return ObjectTools.Equals<Expand>( _expandDefinitions, other._expandDefinitions, delegate(Expand p, Expand q) { return ObjectTools.Equals<Expand>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllExpandDefinitionsResponse other = obj as AllExpandDefinitionsResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<Expand>( _expandDefinitions, delegate(Expand p) { return ObjectTools.GetHashCode<Expand>( p ); } );
            return hashcode;
        }

        public void Apply(AllExpandDefinitionsResponse other)
        {
            _expandDefinitions = other._expandDefinitions;
        }

        public void ApplyNonNulls(AllExpandDefinitionsResponse other)
        {
            if (!object.Equals(other._expandDefinitions, null)) _expandDefinitions = other._expandDefinitions;
        }

        protected virtual Object MakeClone()
        {
            return new AllExpandDefinitionsResponse(this);
        }

        public AllExpandDefinitionsResponse Clone()
        {
            return (AllExpandDefinitionsResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
