using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllImagesResponse : IEquatable<AllImagesResponse>, ICloneable {

        private Image[] _images;

        public AllImagesResponse() { }

        public AllImagesResponse(Image[] images)
        {
            this._images = images;
        }

        public AllImagesResponse(AllImagesResponse toClone)
        {
            this._images = ObjectTools.Clone<Image>( toClone._images, delegate(Image p) { return ObjectTools.Clone<Image>( p ); });
        }

        [DataMember]
        public Image[] Images
        {
            get { return _images; }
            set { _images = value; }
        }

        #region clone and equals

        public bool Equals(AllImagesResponse other) { return Equals((object)other); }

        protected bool IsEquals(AllImagesResponse other)
        {
            return ObjectTools.Equals<Image>( _images, other._images, delegate(Image p, Image q) { return ObjectTools.Equals<Image>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllImagesResponse other = obj as AllImagesResponse;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<Image>( _images, delegate(Image p) { return ObjectTools.GetHashCode<Image>( p ); } );
            return hashcode;
        }

        public void Apply(AllImagesResponse other)
        {
            _images = other._images;
        }

        public void ApplyNonNulls(AllImagesResponse other)
        {
            if (!object.Equals(other._images, null)) _images = other._images;
        }

        protected virtual Object MakeClone()
        {
            return new AllImagesResponse(this);
        }

        public AllImagesResponse Clone()
        {
            return (AllImagesResponse)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}
