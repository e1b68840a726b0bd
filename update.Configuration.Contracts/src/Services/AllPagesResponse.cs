using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllPagesResponse : IEquatable<AllPagesResponse>, ICloneable {

        private ActionTemplate[] _pages;

        public AllPagesResponse() { }

        public AllPagesResponse(ActionTemplate[] pages)
        {
            this._pages = pages;
        }

        public AllPagesResponse(AllPagesResponse toClone)
        {
            this._pages = ObjectTools.Clone<ActionTemplate>( toClone._pages, delegate(ActionTemplate p) { return ObjectTools.Clone<ActionTemplate>( p ); });
        }

        [DataMember]
        public ActionTemplate[] Pages
        {
            get { return _pages; }
            set { _pages = value; }
        }

        #region clone and equals

        public bool Equals(AllPagesResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllPagesResponse other)
        {
            return ObjectTools.Equals<ActionTemplate>( _pages, other._pages, delegate(ActionTemplate p, ActionTemplate q) { return ObjectTools.Equals<ActionTemplate>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllPagesResponse other = obj as AllPagesResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<ActionTemplate>( _pages, delegate(ActionTemplate p) { return ObjectTools.GetHashCode<ActionTemplate>( p ); } );
            return hashcode;
        }

        public void Apply(AllPagesResponse other)
        {
            _pages = other._pages;
        }

        public void ApplyNonNulls(AllPagesResponse other)
        {
            if (!object.Equals(other._pages, null)) _pages = other._pages;
        }

        protected virtual Object MakeClone()
        {
            return new AllPagesResponse(this);
        }

        public AllPagesResponse Clone()
        {
            return (AllPagesResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
