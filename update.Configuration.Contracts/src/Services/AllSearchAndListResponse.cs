using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllSearchAndListResponse : IEquatable<AllSearchAndListResponse>, ICloneable {

        private SearchAndList[] _searchAndLists;

        public AllSearchAndListResponse() { }

        public AllSearchAndListResponse(SearchAndList[] searchAndLists)
        {
            this._searchAndLists = searchAndLists;
        }

        public AllSearchAndListResponse(AllSearchAndListResponse toClone)
        {
            this._searchAndLists = ObjectTools.Clone<SearchAndList>( toClone._searchAndLists, delegate(SearchAndList p) { return ObjectTools.Clone<SearchAndList>( p ); });
        }

        [DataMember]
        public SearchAndList[] SearchAndLists
        {
            get { return _searchAndLists; }
            set { _searchAndLists = value; }
        }

        #region clone and equals

        public bool Equals(AllSearchAndListResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllSearchAndListResponse other)
        {
            return ObjectTools.Equals<SearchAndList>( _searchAndLists, other._searchAndLists, delegate(SearchAndList p, SearchAndList q) { return ObjectTools.Equals<SearchAndList>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllSearchAndListResponse other = obj as AllSearchAndListResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<SearchAndList>( _searchAndLists, delegate(SearchAndList p) { return ObjectTools.GetHashCode<SearchAndList>( p ); } );
            return hashcode;
        }

        public void Apply(AllSearchAndListResponse other)
        {
            _searchAndLists = other._searchAndLists;
        }

        public void ApplyNonNulls(AllSearchAndListResponse other)
        {
            if (!object.Equals(other._searchAndLists, null)) _searchAndLists = other._searchAndLists;
        }

        protected virtual Object MakeClone()
        {
            return new AllSearchAndListResponse(this);
        }

        public AllSearchAndListResponse Clone()
        {
            return (AllSearchAndListResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
