using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllTableCaptionsResponse : IEquatable<AllTableCaptionsResponse>, ICloneable {

        private TableCaption[] _tableCaptions;

        public AllTableCaptionsResponse() { }

        public AllTableCaptionsResponse(TableCaption[] tableCaptions)
        {
            this._tableCaptions = tableCaptions;
        }

        public AllTableCaptionsResponse(AllTableCaptionsResponse toClone)
        {
            this._tableCaptions = ObjectTools.Clone<TableCaption>( toClone._tableCaptions, delegate(TableCaption p) { return ObjectTools.Clone<TableCaption>( p ); });
        }

        [DataMember]
        public TableCaption[] TableCaptions
        {
            get { return _tableCaptions; }
            set { _tableCaptions = value; }
        }

        #region clone and equals

        public bool Equals(AllTableCaptionsResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllTableCaptionsResponse other)
        {
            return ObjectTools.Equals<TableCaption>( _tableCaptions, other._tableCaptions, delegate(TableCaption p, TableCaption q) { return ObjectTools.Equals<TableCaption>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllTableCaptionsResponse other = obj as AllTableCaptionsResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<TableCaption>( _tableCaptions, delegate(TableCaption p) { return ObjectTools.GetHashCode<TableCaption>( p ); } );
            return hashcode;
        }

        public void Apply(AllTableCaptionsResponse other)
        {
            _tableCaptions = other._tableCaptions;
        }

        public void ApplyNonNulls(AllTableCaptionsResponse other)
        {
            if (!object.Equals(other._tableCaptions, null)) _tableCaptions = other._tableCaptions;
        }

        protected virtual Object MakeClone()
        {
            return new AllTableCaptionsResponse(this);
        }

        public AllTableCaptionsResponse Clone()
        {
            return (AllTableCaptionsResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
