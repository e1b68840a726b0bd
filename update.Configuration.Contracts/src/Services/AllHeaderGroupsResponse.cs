using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllHeaderGroupsResponse : IEquatable<AllHeaderGroupsResponse>, ICloneable {

        private HeaderGroup[] _headerGroups;

        public AllHeaderGroupsResponse() { }

        public AllHeaderGroupsResponse(HeaderGroup[] headerGroups)
        {
            this._headerGroups = headerGroups;
        }

        public AllHeaderGroupsResponse(AllHeaderGroupsResponse toClone)
        {
            this._headerGroups = ObjectTools.Clone<HeaderGroup>( toClone._headerGroups, delegate(HeaderGroup p) { return ObjectTools.Clone<HeaderGroup>( p ); });
        }

        [DataMember]
        public HeaderGroup[] HeaderGroups
        {
            get { return _headerGroups; }
            set { _headerGroups = value; }
        }

        #region clone and equals

        public bool Equals(AllHeaderGroupsResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllHeaderGroupsResponse other)
        {
            return ObjectTools.Equals<HeaderGroup>( _headerGroups, other._headerGroups, delegate(HeaderGroup p, HeaderGroup q) { return ObjectTools.Equals<HeaderGroup>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllHeaderGroupsResponse other = obj as AllHeaderGroupsResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<HeaderGroup>( _headerGroups, delegate(HeaderGroup p) { return ObjectTools.GetHashCode<HeaderGroup>( p ); } );
            return hashcode;
        }

        public void Apply(AllHeaderGroupsResponse other)
        {
            _headerGroups = other._headerGroups;
        }

        public void ApplyNonNulls(AllHeaderGroupsResponse other)
        {
            if (!object.Equals(other._headerGroups, null)) _headerGroups = other._headerGroups;
        }

        protected virtual Object MakeClone()
        {
            return new AllHeaderGroupsResponse(this);
        }

        public AllHeaderGroupsResponse Clone()
        {
            return (AllHeaderGroupsResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
